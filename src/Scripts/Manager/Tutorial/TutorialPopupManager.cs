/*
 * Runs the in-stage tutorial popup. initTutorialPopup shows it, replays its slide-in and fade
 * tweens, pauses the game, and picks the animation clip, description sprite and tip text for the
 * requested move. onClose is refused until completeOpenTutorial marks the opening done; it then
 * runs the caller's callback, unpauses and hides the popup. While the popup is enabled,
 * POPUP_TYPE.TUTORIAL stays registered in GameData's popupTypeList.
 */
using UnityEngine;
using System;

public class TutorialPopupManager : MonoBehaviour 
{
	public enum TUTORIAL_TYPE
	{
		TURN,
		DOUBLE,
		TRIPLE,
		BUTTON_TURN,
		BUTTON_DOUBLE,
		BUTTON_TRIPLE
	}
	
	
	public UISprite title;
	public UISprite description;
	public tk2dSpriteAnimator tutorialAnimation;
	
	public GameObject tutorialBg;
	public UILabel tipLabel;

	private Action _completeClosePopup;
	private bool _isOpenTutorial = false;
	
	void OnEnable()
	{
		// Adds the entry only if it is absent, so OnDisable's single Remove clears it.
		if(GameData.getInstance().popupTypeList.Contains(GameData.POPUP_TYPE.TUTORIAL))
		{
			
		}
		else
		{
			GameData.getInstance().popupTypeList.Add(GameData.POPUP_TYPE.TUTORIAL);
		}
	}
	
	void OnDisable()
	{
		if(GameData.getInstance().popupTypeList.Contains(GameData.POPUP_TYPE.TUTORIAL))
		{
			GameData.getInstance().popupTypeList.Remove(GameData.POPUP_TYPE.TUTORIAL);
		}
	}
	
	public void initTutorialPopup(TUTORIAL_TYPE type,Action completeClosePopup)
	{
		// Activating the popup triggers OnEnable, which registers it. Resetting _isOpenTutorial
		// blocks onClose until completeOpenTutorial is called again.
		gameObject.SetActive(true);
		_isOpenTutorial = false;
		_completeClosePopup = completeClosePopup;
		
		// ResetToBeginning rewinds each tween so it replays from its start on every open, not only
		// the first.
		tutorialBg.GetComponent<TweenPosition>().enabled = true;
		tutorialBg.GetComponent<TweenPosition>().ResetToBeginning();

		tutorialBg.GetComponent<TweenAlpha>().enabled = true;
		tutorialBg.GetComponent<TweenAlpha>().ResetToBeginning();

		
		GameData.getInstance().isPause = true;

		string titleIconName = string.Empty;
		string descriptionName = string.Empty;
		string tipText = string.Empty;
		// Each BUTTON_ variant uses the same description sprite and tip as the plain move of the
		// same name. Only the animation clip differs.
		if(type == TUTORIAL_TYPE.TURN)
		{
			tutorialAnimation.Play("tutorial_turn");
			// For turn, the Korean and other branches give the same base name.
			if(LanguageManager.getInstance().languageType == LanguageManager.LANGUAGE_TYPE.KOREAN)
			{
				descriptionName = "ui_in_stage_tutorial_text_turn";
			}
			else 
			{
				descriptionName = "ui_in_stage_tutorial_text_turn";
			}
			tipText = LanguageManager.getInstance().getTipTurn();
		}
		else if(type == TUTORIAL_TYPE.DOUBLE)
		{
			tutorialAnimation.Play("tutorial_double");
			if(LanguageManager.getInstance().languageType == LanguageManager.LANGUAGE_TYPE.KOREAN)
			{
				descriptionName = "ui_in_stage_tutorial_text_doubleturn_kr";
			}
			else 
			{
				descriptionName = "ui_in_stage_tutorial_text_doubleturn";
			}
			tipText = LanguageManager.getInstance().getTipDouble();
		}
		else if(type == TUTORIAL_TYPE.TRIPLE)
		{
			tutorialAnimation.Play("tutorial_triple");
			if(LanguageManager.getInstance().languageType == LanguageManager.LANGUAGE_TYPE.KOREAN)
			{
				descriptionName = "ui_in_stage_tutorial_text_tripleturn_kr";
			}
			else 
			{
				descriptionName = "ui_in_stage_tutorial_text_tripleturn";
			}
			tipText = LanguageManager.getInstance().getTipTriple();
		}
		else if(type == TUTORIAL_TYPE.BUTTON_TURN)
		{
			tutorialAnimation.Play("tutorial_button_turn");
			if(LanguageManager.getInstance().languageType == LanguageManager.LANGUAGE_TYPE.KOREAN)
			{
				descriptionName = "ui_in_stage_tutorial_text_turn";
			}
			else 
			{
				descriptionName = "ui_in_stage_tutorial_text_turn";
			}
			tipText = LanguageManager.getInstance().getTipTurn();
		}
		else if(type == TUTORIAL_TYPE.BUTTON_DOUBLE)
		{
			tutorialAnimation.Play("tutorial_button_double");
			if(LanguageManager.getInstance().languageType == LanguageManager.LANGUAGE_TYPE.KOREAN)
			{
				descriptionName = "ui_in_stage_tutorial_text_doubleturn_kr";
			}
			else 
			{
				descriptionName = "ui_in_stage_tutorial_text_doubleturn";
			}
			tipText = LanguageManager.getInstance().getTipDouble();
		}
		else if(type == TUTORIAL_TYPE.BUTTON_TRIPLE)
		{
			tutorialAnimation.Play("tutorial_button_triple");
			if(LanguageManager.getInstance().languageType == LanguageManager.LANGUAGE_TYPE.KOREAN)
			{
				descriptionName = "ui_in_stage_tutorial_text_tripleturn_kr";
			}
			else 
			{
				descriptionName = "ui_in_stage_tutorial_text_tripleturn";
			}
			tipText = LanguageManager.getInstance().getTipTriple();
		}

		// Korean keeps the _kr names already chosen. Any other language gets the _en title and an
		// _en suffix on the description, as in ui_in_stage_tutorial_text_doubleturn_en. For
		// Korean, turn keeps the bare base name.
		if(LanguageManager.getInstance().languageType == LanguageManager.LANGUAGE_TYPE.KOREAN)
		{
			titleIconName = "ui_in_stage_tutorial_text_tutorial_kr";
		}
		else 
		{
			titleIconName = "ui_in_stage_tutorial_text_tutorial_en";
			descriptionName += "_en";
		}

		title.spriteName = titleIconName;
		description.spriteName = descriptionName;
		tipLabel.text = tipText;

	}

	public void completeOpenTutorial()
	{
		_isOpenTutorial = true;
	}



	public void onClose()
	{
		// Closing is ignored until the opening has completed. The callback runs while the game is
		// still paused, and deactivating then triggers OnDisable.
		if(_isOpenTutorial)
		{
			if(_completeClosePopup != null)
			{
				_completeClosePopup();
			}
			GameData.getInstance().isPause = false;
			gameObject.SetActive(false);
		}
	}
}
