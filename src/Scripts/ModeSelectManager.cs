/*
 * Lets the player switch between NORMAL and STAGE mode and commit the choice. initModeSelectUI
 * starts from GameData.selectedMode. Both arrow buttons flip between the two modes, and each flip
 * calls _selectMode to redraw the name, lock overlay, button sprite, top labels and the main UI's
 * modeFlag. _selectMode also decides _isActiveSelect, and onSelectButton saves the mode and
 * returns to the main menu only when that flag is set. MODE_SELECT stays in popupTypeList while
 * the popup is enabled.
 */
using UnityEngine;

public class ModeSelectManager : MonoBehaviour {

	public UILabel totalLabel;
	public UILabel bestLabel;
	public UILabel nameLabel;
	public UISprite bestText;
	public GameObject selectButton;
	public GameObject blackBg;
	public GameObject lockBg;
	public UILabel lockDescription;

	/// <summary>
	/// The mode being viewed; it becomes GameData.selectedMode only when onSelectButton commits it.
	/// </summary>
	GameData.MODE_ID _selectModeID;

	/// <summary>
	/// Gate for onSelectButton; _selectMode sets it true, then clears it when stage mode is
	/// all-cleared or still locked.
	/// </summary>
	bool _isActiveSelect = false;

	// Use this for initialization
	void Start () {
	}

	void OnEnable()
	{
		if (!GameData.getInstance().popupTypeList.Contains (GameData.POPUP_TYPE.MODE_SELECT)) 
		{
			GameData.getInstance().popupTypeList.Add(GameData.POPUP_TYPE.MODE_SELECT);
		}
	}
	
	void OnDisable()
	{
		if (GameData.getInstance().popupTypeList.Contains (GameData.POPUP_TYPE.MODE_SELECT)) 
		{
			GameData.getInstance().popupTypeList.Remove(GameData.POPUP_TYPE.MODE_SELECT);
		}
	}

	public void closeModeSelect()
	{
		GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().activeMenu(GameData.MENU_TYPE.MAIN);	
	}

	void _updateTopUI(GameData.MODE_ID modeID)
	{
		if (modeID == GameData.MODE_ID.STAGE) 
		{
			bestText.spriteName = "ui_background_stage";
			// The best stage is shown one higher than the stored value; e.g. a stored 0 displays
			// 1.
			bestLabel.text = (GameData.getInstance().playData.bestStage + 1).ToString ();
		}
		else 
		{
			bestText.spriteName = "ui_background_best";
			bestLabel.text = GameData.getInstance().playData.bestScore.ToString ();
		}
		
		totalLabel.text = GameData.getInstance().playData.totalScore.ToString ();
	}

	public void initModeSelectUI()
	{
		GameData.MODE_ID selectMode = GameData.getInstance().selectedMode;
		_selectModeID = selectMode; 
		
		_updateTopUI(_selectModeID);
		
		_selectMode(selectMode);
	}

	public void onLeftButton()
	{
		// With two modes, left and right both toggle; any value other than NORMAL, including
		// STAGE, goes to NORMAL.
		if (_selectModeID == GameData.MODE_ID.NORMAL) 
		{
			_selectModeID = GameData.MODE_ID.STAGE;
		} 
		else
		{
			_selectModeID = GameData.MODE_ID.NORMAL;
		} 

		_selectMode (_selectModeID);
	}

	public void onRightButton()
	{
		if (_selectModeID == GameData.MODE_ID.NORMAL) 
		{
			_selectModeID = GameData.MODE_ID.STAGE;
		} 
		else
		{
			_selectModeID = GameData.MODE_ID.NORMAL;
		} 
		_selectMode (_selectModeID);
	}

	public void onSelectButton()
	{
		if (!_isActiveSelect) 
		{
			return;
		}

		GameData.getInstance().selectedMode = _selectModeID;
		
		// The mode is saved as its enum name string before updateSaveData commits it.
		SaveData.getInstance().setData (SaveData.SAVE_DATA.SELECTED_MODE, GameData.getInstance().selectedMode.ToString());
		SaveData.getInstance().updateSaveData ();
		
		GameData.getInstance().getMainGame().getMainUI (GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().activeMenu (GameData.MENU_TYPE.MAIN);
	}

	void _selectMode(GameData.MODE_ID modeID)
	{
		// modeFlag is hidden first and shown again only at the end of the STAGE branch, so it is
		// visible just while stage mode is viewed.
		GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().modeFlag.SetActive(false);
		_isActiveSelect = true;
		blackBg.SetActive (false);
		lockBg.SetActive (false);

		selectButton.GetComponent<UISprite> ().spriteName = "ui_button_select";
		
		if (modeID == GameData.MODE_ID.NORMAL) 
		{			
			nameLabel.text = LanguageManager.getInstance().getNormalMode();
		}
		else if (modeID == GameData.MODE_ID.STAGE) 
		{
			// All-clear takes precedence over the score lock: the button shows coming soon and no
			// lock overlay appears.
			if (GameData.getInstance().getStageModeAllClear())
			{
				_isActiveSelect = false;
				selectButton.GetComponent<UISprite> ().spriteName = "ui_button_comingsoon";
			}
			else
			{
				int bestScore = GameData.getInstance().playData.bestScore;
				int unLockScore = GameData.getInstance().UNLOCK_STAGE_MODE;
				
				// Stage mode stays locked until bestScore reaches UNLOCK_STAGE_MODE; an equal
				// score is enough to unlock it.
				if(bestScore < unLockScore)
				{
					_isActiveSelect = false;
					blackBg.SetActive (true);
					lockBg.SetActive (true);
					lockDescription.text = LanguageManager.getInstance().getMissionBest(unLockScore);
					
					selectButton.GetComponent<UISprite> ().spriteName = "ui_button_select_off";
				}
			}
			nameLabel.text = LanguageManager.getInstance().getStageMode();
			GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().modeFlag.SetActive(true);
		}
		
		_updateTopUI (_selectModeID);
	}
}
