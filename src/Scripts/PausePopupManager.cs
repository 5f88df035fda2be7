/*
 * Runs the in-game pause popup. initPausePopup sets the GameData pause flag, stops the game camera
 * moving, and shows an off overlay for each disabled setting. The toggle handlers flip the live
 * configInfo flags and refresh their overlays, and the BGM toggle also starts or stops the music.
 * onSelectClose copies the three flags into onOffDic, saves the dictionary and hides the popup;
 * the home and continue handlers both go through it. PAUSE stays in popupTypeList while the popup
 * is enabled.
 */
using UnityEngine;

public class PausePopupManager : MonoBehaviour {

	public GameObject bgmOff;
	public GameObject soundOff;
	public GameObject vibratorOff;

	// Use this for initialization
	void Start () {
	
	}

	void OnEnable()
	{
		if (!GameData.getInstance().popupTypeList.Contains (GameData.POPUP_TYPE.PAUSE)) 
		{
			GameData.getInstance().popupTypeList.Add(GameData.POPUP_TYPE.PAUSE);
		}

		Debug.Log ("PAUSE POPUP ENABLE");
	}
	
	void OnDisable()
	{
		if (GameData.getInstance().popupTypeList.Contains (GameData.POPUP_TYPE.PAUSE)) 
		{
			GameData.getInstance().popupTypeList.Remove(GameData.POPUP_TYPE.PAUSE);
		}
		
		
		Debug.Log ("PAUSE POPUP DISABLE");
	}

	public void initPausePopup()
	{
		GameData.getInstance().isPause = true;
		GameData.getInstance().getMainGame().setGameCameraMove (false);

		_isOnBGM (GameData.getInstance().configInfo.isOnBGM);
		_isOnSound (GameData.getInstance().configInfo.isOnSound);
		_isOnVibrator (GameData.getInstance().configInfo.isOnVibrator);
	}

	/// <summary>
	/// Each overlay is the inverse of its flag: shown when the setting is off, hidden when it is
	/// on.
	/// </summary>
	void _isOnBGM(bool isOn)
	{
		if (isOn) 
		{
			bgmOff.SetActive (false);
		}
		else
		{
			bgmOff.SetActive (true);
		}
	}

	void _isOnSound(bool isOn)
	{
		if (isOn) 
		{
			soundOff.SetActive (false);
		}
		else
		{
			soundOff.SetActive (true);
		}
	}
	
	void _isOnVibrator(bool isOn)
	{
		if (isOn) 
		{
			vibratorOff.SetActive (false);
		}
		else
		{
			vibratorOff.SetActive (true);
		}
	}
	
	public void onSelectBGM()
	{
		// Toggles change configInfo at once, but they reach save data only when onSelectClose
		// runs.
		GameData.getInstance().configInfo.isOnBGM = !GameData.getInstance().configInfo.isOnBGM;
		_isOnBGM (GameData.getInstance().configInfo.isOnBGM);
		
		if (GameData.getInstance().configInfo.isOnBGM) 
		{
			GameData.getInstance().getMainGame().playBGM();
		} 
		else 
		{
			GameData.getInstance().getMainGame().stopBGM();
		}
	}

	public void onSelectSound()
	{
		GameData.getInstance().configInfo.isOnSound = !GameData.getInstance().configInfo.isOnSound;
		_isOnSound (GameData.getInstance().configInfo.isOnSound);
	}

	public void onSelectVibrator()
	{
		GameData.getInstance().configInfo.isOnVibrator = !GameData.getInstance().configInfo.isOnVibrator;
		_isOnVibrator (GameData.getInstance().configInfo.isOnVibrator);
	}

    public void onSelectHome()
    {
        // Closing first saves the settings and deactivates the popup, and then the main menu is
        // activated.
        onSelectClose();
        GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().activeMenu(GameData.MENU_TYPE.MAIN);
    }

    public void onSelectContinue()
    {
        // Camera movement is re-enabled before closing, and then the count animation is started.
        GameData.getInstance().getMainGame().setGameCameraMove(true);
        onSelectClose();
        GameData.getInstance().getMainGame().playCountAnimation();
    }

    public void onSelectClose()
    {
		// onOffDic mirrors configInfo so that the whole dictionary can be serialised under the
		// single ONOFF key.
		GameData.getInstance ().onOffDic[GameData.ONOFF_ID.IS_ON_BGM] = GameData.getInstance().configInfo.isOnBGM;
		GameData.getInstance ().onOffDic[GameData.ONOFF_ID.IS_ON_SOUND] = GameData.getInstance().configInfo.isOnSound;
		GameData.getInstance ().onOffDic[GameData.ONOFF_ID.IS_ON_VIBRATOR] = GameData.getInstance().configInfo.isOnVibrator;
		
		SaveData.getInstance ().setData (SaveData.SAVE_DATA.ONOFF, SaveData.getInstance ().getDictionaryToString (GameData.getInstance ().onOffDic));
		SaveData.getInstance ().updateSaveData ();

        gameObject.SetActive(false);
    }
}
