/*
 * Shows a train's emoticon sprite by bouncing it in from zero scale with the TweenScale, then
 * calls hideAnimation after 1.5 seconds to bounce it back out. The object starts hidden at zero
 * scale, and completeHideEmoticonAnimation hides it and runs the stored callback only after
 * hideAnimation has run.
 */
using UnityEngine;
using System.Collections;

public class EmoticonManager : MonoBehaviour 
{
	System.Action _completeEmoticonAction;
	bool _isCompleteAnimation;
	
	void Awake()
	{
		_initObject();
	}
	
	void _initObject()
	{
		Debug.Log("INIT EMOTICON OBJECT");
		this.gameObject.SetActive( false );
		this.gameObject.transform.localScale = new Vector3(0.0f,0.0f,0.0f);
	}

	public void showAnimation( GameData.TRAIN_ID trainID, GameData.EMOTICON_TYPE emoticonType, System.Action completeEmoticonAction = null )
	{
		// The sprite name is built from the enum names as ui_pvp_talk_<train>_<type>.
		string emoticonFileName = "ui_pvp_talk_" + trainID.ToString() + "_" + emoticonType.ToString();

		_completeEmoticonAction = completeEmoticonAction;

		_isCompleteAnimation = false;

		this.gameObject.SetActive( true );
		this.gameObject.GetComponent<UISprite>().spriteName = emoticonFileName;

		this.gameObject.GetComponent<TweenScale>().method = UITweener.Method.BounceIn;
		this.gameObject.GetComponent<TweenScale>().from = new Vector3(0.0f,0.0f,1.0f);
		this.gameObject.GetComponent<TweenScale>().to = new Vector3(1.0f,1.0f,1.0f);
		this.gameObject.GetComponent<TweenScale>().enabled = true;

		// Rewinding makes the tween replay from zero scale even if it has already finished.
		this.gameObject.GetComponent<TweenScale>().ResetToBeginning();

		// Stopping first restarts the 1.5 second timer when a new emoticon arrives before the old
		// one hides.
		this.StopCoroutine("showDelay");
		this.StartCoroutine("showDelay");
	}

	//1.5초 후에 자동으로 사라진다.
	IEnumerator showDelay()
	{
		yield return new WaitForSeconds(1.5f);
		hideAnimation();
	}

	public void hideAnimation()
	{
		_isCompleteAnimation = true;
		this.gameObject.GetComponent<TweenScale>().method = UITweener.Method.BounceIn;
		this.gameObject.GetComponent<TweenScale>().from = new Vector3(1.0f,1.0f,1.0f);
		this.gameObject.GetComponent<TweenScale>().to = new Vector3(0.0f,0.0f,1.0f);
		this.gameObject.GetComponent<TweenScale>().enabled = true;
		this.gameObject.GetComponent<TweenScale>().ResetToBeginning();
	}

	public void completeHideEmoticonAnimation()
	{
		// This flag is false during the show tween, so the end of that tween is ignored and only
		// the end of the hide tween acts.
		if(_isCompleteAnimation == true )
		{
			this.gameObject.SetActive( false );
			if(_completeEmoticonAction != null)
				_completeEmoticonAction();
		}
	}
}
