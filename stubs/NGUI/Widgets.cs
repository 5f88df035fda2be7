// Stand-in for NGUI's widgets (UIWidget, UILabel, UISprite, UITexture, UIGrid, UIScrollView,
// UIProgressBar, UICamera): written from the game's calls. Widgets hold their state (text, colour,
// sprite name, fill); a label's new text and a sprite's new name are handed to StandIn.Engine.onShow,
// which the host prints.
using UnityEngine;
using StandIn;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	[SerializeField] private string _text = "";
	public string text
	{
		get { return _text; }
		set
		{
			string shown = value ?? "";
			if (_text == shown) return;
			_text = shown;
			Engine.onShow(this, shown);
		}
	}
}

public class UISprite : UIWidget
{
	[SerializeField] private string _spriteName = "";
	public float fillAmount = 1f;
	public string spriteName
	{
		get { return _spriteName; }
		set
		{
			if (_spriteName == value) return;
			_spriteName = value;
			Engine.onShow(this, value);
		}
	}
	public void MakePixelPerfect() { }
}

public class UITexture : UIWidget
{
	public Texture2D mainTexture;
}

public class UIGrid : MonoBehaviour
{
	public void Reposition() { }
}

public class UIScrollView : MonoBehaviour
{
	public void ResetPosition() { }
}

public class UIProgressBar : MonoBehaviour
{
	public float value;
}

public class UICamera : MonoBehaviour
{
	public bool useTouch = true;
}
