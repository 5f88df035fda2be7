/*
 * Previews a screenshot and shares it. onShareButton encodes the texture as PNG, writes it under
 * the persistent data path with a timestamped name, and passes that path to the share plugin.
 * initSharePopup must run first, because the texture and close callback are used without null
 * checks.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class SharePopupManager : MonoBehaviour 
{
	public UITexture screenshot;
	
	private string _message = null;
	private Texture2D _texture = null;
	private System.Action _showResult = null;


	
	void OnEnable()
	{
		if(GameData.getInstance().popupTypeList.Contains(GameData.POPUP_TYPE.SHARE) == false)
			GameData.getInstance().popupTypeList.Add(GameData.POPUP_TYPE.SHARE);
	}
	
	void OnDisable()
	{
		if(GameData.getInstance().popupTypeList.Contains(GameData.POPUP_TYPE.SHARE) == true)
			GameData.getInstance().popupTypeList.Remove(GameData.POPUP_TYPE.SHARE);
	}

	public void initSharePopup(Texture2D texture, int score, System.Action showResult)
	{
		// The message is built from the score; onShareButton passes an empty string as the share
		// text.
		_message = "BEST SCORE = " + score + " 를 달성해서 풋내기가 되었어!!";
		screenshot.mainTexture = texture;
		_texture = texture;
		_showResult = showResult;
	}
	
	public void onShareButton()
	{
		byte[] fileBytes = _texture.EncodeToPNG();
		string partialFilename = System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png";
		string mFilename = Path.Combine(Application.persistentDataPath, partialFilename);
		File.WriteAllBytes(mFilename, fileBytes);
		
		PluginManager.getInstance().shareImage(mFilename, LanguageManager.getInstance().getTitle(), string.Empty);
	}
	
	/// <summary>
	/// The result callback runs before hiding, and OnDisable then removes the SHARE popup entry.
	/// </summary>
	public void onClose()
	{
		_showResult();
		this.gameObject.SetActive(false);
	}
}
