/*
 * Shows a generic message popup with either an OK button or Yes and No buttons. It stores the
 * caller's callbacks and runs the one for the pressed button before hiding itself. POPUP stays in
 * popupTypeList while it is enabled.
 */
using UnityEngine;
using System;

public class PopupManager : MonoBehaviour {

	public enum POPUP_TYPE
	{
		OK,
		YESNO
	}

	public UILabel textLabel;
	public GameObject yesButton;
	public GameObject noButton;
	public GameObject okButton;

	Action _onYes;
	Action _onNo;

	void OnEnable()
	{
		if (!GameData.getInstance().popupTypeList.Contains (GameData.POPUP_TYPE.POPUP)) 
		{
			GameData.getInstance().popupTypeList.Add(GameData.POPUP_TYPE.POPUP);
		}
	}
	
	void OnDisable()
	{
		if (GameData.getInstance().popupTypeList.Contains (GameData.POPUP_TYPE.POPUP)) 
		{
			GameData.getInstance().popupTypeList.Remove(GameData.POPUP_TYPE.POPUP);
		}
	}

	public void showPopup(POPUP_TYPE popupType, string text, Action onYes, Action onNo)
	{
		gameObject.SetActive (true);

		// Callbacks are replaced on every call; either may be null, in which case that button only
		// closes the popup.
		_onYes = onYes;
		_onNo = onNo;

		// All buttons are hidden first, so only the set for the current type remains; any type
		// other than OK gets Yes and No.
		yesButton.SetActive (false);
		noButton.SetActive (false);
		okButton.SetActive (false);

		textLabel.text = text;

		if (popupType == POPUP_TYPE.OK) 
		{
			okButton.SetActive (true);
		} 
		else 
		{
			yesButton.SetActive (true);
			noButton.SetActive (true);
		}
	}

	public void onSelectYesButton()
	{
		if (_onYes != null) 
		{
			_onYes ();
		}

		_closePopup ();
	}

	public void onSelectNoButton()
	{
		if (_onNo != null) 
		{
			_onNo ();		
		}

		_closePopup ();
	}

	public void onSelectOkButton()
	{
		// OK reuses the onYes callback, so callers pass their OK action as onYes.
		if (_onYes != null) 
		{
			_onYes ();
		}

		_closePopup ();
	}

	void _closePopup()
	{
		gameObject.SetActive (false);
	}
}
