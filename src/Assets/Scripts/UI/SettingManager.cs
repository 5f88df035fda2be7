/*
 * Runs the settings popup. initSettingPopup copies GameData's BGM, sound, vibrator and control
 * settings into the button sprites and overlays, the toggle handlers change those values in
 * GameData, and onSelectClose writes them to SaveData and hides the popup. A coupon goes from
 * onSelectCoupon, which opens the touch keyboard, through Update, which polls until typing ends,
 * to _openKeyboard, which sends the code; OnHttpRequestSendCouponData then parses the JSON reply
 * and grants the item. OnEnable and OnDisable keep SETTING in GameData's popup list only while the
 * popup is active.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class SettingManager : MonoBehaviour 
{
	public GameObject bgmButton;
	public GameObject soundButton;
	public GameObject vibratorButton;
	public GameObject saveButton;
	public GameObject loadButton;
	public GameObject couponButton;
	public GameObject helpButton;
	public GameObject helpButtonIOS;
	public GameObject achievementButton;
	public GameObject googleLoginButton;
	public GameObject controlButton;
	public GameObject removeAds;
	public GameObject restorePurchases;

	public GameObject bgmOff;
	public GameObject soundOff;
	public GameObject vibratorOff;

	/// <summary>
	/// Set from the moment the keyboard opens until Update sees it finished; while set,
	/// onSelectCoupon will not open a second keyboard.
	/// </summary>
	private bool _isOpenKeyboard = false;
	private string _inputText = null;
	private TouchScreenKeyboard _keyboard;
	/// <summary>
	/// Makes sure the coupon response handler is attached to RequestServer once, however many codes
	/// are sent.
	/// </summary>
	private bool _isRegisterCouponHandler = false;
	/// <summary>
	/// Invoked by onSelectClose; stays null unless initSettingPopup receives a callback.
	/// </summary>
	private System.Action _completeClosePopup = null;


	
	void Awake()
	{
		_isOpenKeyboard = false;
		_inputText = string.Empty;
	}
	
	void Start()
	{
		removeAds.SetActive(false);
		restorePurchases.SetActive(false);
		
		saveButton.SetActive(true);
		loadButton.SetActive(true);
		helpButton.SetActive(true);
		helpButtonIOS.SetActive(false);
		couponButton.SetActive(true);

		helpButton.transform.localPosition = new Vector3(-10.5f, -52f, 0f);
		achievementButton.transform.localPosition = new Vector3(40, -52, 0f);
		achievementButton.GetComponent<UISprite>().spriteName = "ui_setting_achievment";
	}
	
	public void updateRemoveAds()
	{
		// Moves the button rows up (y 15 and -30, against -52 set in Start) and hides the two
		// purchase buttons.
		bgmButton.transform.localPosition = new Vector3(-45, 15, 0f);
		soundButton.transform.localPosition = new Vector3(0, 15, 0f);
		vibratorButton.transform.localPosition = new Vector3(45, 15, 0f);
		couponButton.transform.localPosition = new Vector3(-50, -30, 0f);
		helpButton.transform.localPosition = new Vector3(-10.5f, -30, 0f);
		achievementButton.transform.localPosition = new Vector3(40, -30, 0f);
		controlButton.transform.localPosition = new Vector3(0f, -9, 0f);
	
		removeAds.SetActive(false);
		restorePurchases.SetActive(false);
	}
	
	
	public void onGoogleLogin()
	{
		if(GameData.getInstance().getMainGame().isGPGSLogin())
		{
			GameData.getInstance().getMainGame().tryGPGSLogout();
			_updateGoogleLoginButton();
		}
		else
		{
			// GameData calls this callback when login ends; only a successful login refreshes the
			// button sprite.
			GameData.getInstance().isCompleteGPGSLogin = _isCompleteLogin;
			GameData.getInstance().getMainGame().initGPGSLogin();
		}
	}

	void _isCompleteLogin(bool isComplete)
	{
		if(isComplete)
		{
			_updateGoogleLoginButton();
		}

		Debug.Log("GPGS IS COMPLETE LOING = " + isComplete);
	}

	void Update()
	{
		if(_isOpenKeyboard)
		{
			// The touch keyboard does not block, so its state is polled every frame until done.
			if(_keyboard.done)
			{
				_openKeyboard();
			}
		}
	}
	
	void _openKeyboard()
	{
		_inputText = _keyboard.text;
		_isOpenKeyboard = false;
		
		// Only an 8-character code that was not cancelled is sent; other input is dropped with no
		// message, and the flag is already cleared so the keyboard can be reopened.
		if(_inputText.Length == 8 && !_keyboard.wasCanceled)
		{
			if(_isRegisterCouponHandler == false)
			{
				RequestServer.getInstance().OnHttpRequestCoupon += OnHttpRequestSendCouponData;
				_isRegisterCouponHandler = true;
			}

			RequestServer.getInstance().requestCoupon(_inputText);
			GameData.getInstance().getMainGame().showConnectPanel("connect");
			// Touch input is turned off during the request; the response handler turns it back on
			// before checking the reply, so every outcome restores it.
			GameObject.Find("Camera").GetComponent<UICamera>().useTouch = false;
		}
	}

	void OnHttpRequestSendCouponData(int id, string resData)
	{
		GameObject.Find("Camera").GetComponent<UICamera>().useTouch = true;
		GameData.getInstance().getMainGame().hideConnectPanel();
		
		// An empty reply is treated as a network failure.
		if(resData.Equals(string.Empty))
		{
			_showMessageBox(GameData.MESSAGE_TYPE.NETWORK_ERROR);
			return;
		}
		else
		{
			Debug.Log("COUPON RESPONSE DATA = " + resData);
			
			JsonData resJsonData = JsonMapper.ToObject(resData);
			int errorNumber = System.Convert.ToInt32(resJsonData["error"].ToString());
			
			// An "error" value of -1 means success; 2 shows the already-used message and any other
			// value the not-usable message.
			if(errorNumber != -1)
			{
				if(errorNumber == 2)
				{
					_showMessageBox(GameData.MESSAGE_TYPE.COUPON_USED);
					Debug.Log("COUPON USED");
				}
				else
				{
					_showMessageBox(GameData.MESSAGE_TYPE.COUPON_NOT_USE);
					Debug.Log("COUPON NOT USE");
				}

				return;
			}

			// 정상수신
			int itemType = System.Convert.ToInt32(resJsonData["itemtype"].ToString());
			int itemCount = System.Convert.ToInt32(resJsonData["itemcount"].ToString());
			string itemData = resJsonData["itemdata"].ToString();

			Debug.Log("COUPON ITEM TYPE = " + itemType + "   ITEM COUNT = " + itemCount);

			// The item is granted only when "itemdata" is empty, yet the completion message is
			// shown either way, including for item types not listed here.
			if(itemData.Equals(string.Empty))
			{
				if(itemType == 1)
				{
					// Types 1, 10, 11 and 21 add itemCount to the current amount.
					GameData.getInstance().playData.coinCount += itemCount;
					GameData.getInstance().updateCoinCount(true);
				}
				else if(itemType == 2)
				{
					// Types 2, 3, 12 and 20 overwrite the value instead of adding: a totalScore of
					// 500 with itemCount 1000 becomes 1000, not 1500.
					GameData.getInstance().playData.totalScore = itemCount;
					SaveData.getInstance().setData(SaveData.SAVE_DATA.TOTAL_SCORE, GameData.getInstance().playData.totalScore.ToString());
					SaveData.getInstance().updateSaveData();
				}
				else if(itemType == 3)
				{
					GameData.getInstance().playData.bestScore = itemCount;
					SaveData.getInstance().setData(SaveData.SAVE_DATA.BEST_SCORE, GameData.getInstance().playData.bestScore.ToString());
					SaveData.getInstance().updateSaveData();
				}
				else if(itemType == 10)
				{
					GameData.getInstance().playData.gemCount += itemCount;
					GameData.getInstance().updateGemCount(true);
				}
				else if(itemType == 11)
				{
					GameData.getInstance().playData.dashTicket += itemCount;
					SaveData.getInstance().setData(SaveData.SAVE_DATA.DASH_TICKET, GameData.getInstance().playData.dashTicket.ToString());
					SaveData.getInstance().updateSaveData();
				}
				else if(itemType == 12)
				{
					GameData.getInstance().playData.bestStage = itemCount;
					SaveData.getInstance().setData(SaveData.SAVE_DATA.BEST_STAGE, GameData.getInstance().playData.bestStage.ToString());
					SaveData.getInstance().updateSaveData();
				}
				else if(itemType == 20)
				{
					GameData.getInstance().playData.pvpWinCount = itemCount;
					SaveData.getInstance().setData(SaveData.SAVE_DATA.PVP_WIN_COUNT, GameData.getInstance().playData.pvpWinCount.ToString());
					SaveData.getInstance().updateSaveData();
				}
				else if(itemType == 21)
				{
					GameData.getInstance().playData.pvpTicket += itemCount;
					SaveData.getInstance().setData(SaveData.SAVE_DATA.PVP_TICKET, GameData.getInstance().playData.pvpTicket.ToString());
					SaveData.getInstance().updateSaveData();
				}
				else if(itemType == 90)
				{
					// For type 90, itemCount is used as the train ID to unlock.
					GameData.TRAIN_ID trainID = (GameData.TRAIN_ID)itemCount;
					GameData.getInstance().unlockTrain(trainID, true);
				}
			}
			
			_showMessageBox(GameData.MESSAGE_TYPE.COUPON_COMPLETE);
		}
	}

	void _showMessageBox(GameData.MESSAGE_TYPE messageType)
	{
		AndroidPluginManager.GetInstance().callMessageBox(LanguageManager.getInstance().getMessage(messageType));
	}

	void OnEnable()
	{
		// The Contains check keeps at most one SETTING entry in the list.
		if(GameData.getInstance().popupTypeList.Contains(GameData.POPUP_TYPE.SETTING) == false)
			GameData.getInstance().popupTypeList.Add(GameData.POPUP_TYPE.SETTING);

		Debug.Log("SETTING POPUP ENABLE");
	}

	void OnDisable()
	{
		if(GameData.getInstance().popupTypeList.Contains(GameData.POPUP_TYPE.SETTING) == true)
			GameData.getInstance().popupTypeList.Remove(GameData.POPUP_TYPE.SETTING);
		
		Debug.Log("SETTING POPUP DISABLE");
	}

	/// <summary>
	/// Must be called each time the popup opens so the icons match GameData; without a callback,
	/// closing only hides the popup.
	/// </summary>
	public void initSettingPopup(System.Action completeClosePopup = null)
	{
		_completeClosePopup = completeClosePopup;

		_isOnBGM(GameData.getInstance().configInfo.isOnBGM);
		_isOnSound(GameData.getInstance().configInfo.isOnSound);
		_isOnVibrator(GameData.getInstance().configInfo.isOnVibrator);
		_setControlButton(GameData.getInstance().playData.controlType);

		_updateGoogleLoginButton();
	}

	void _updateGoogleLoginButton()
	{
		if(GameData.getInstance().getMainGame().isGPGSLogin())
		{
			googleLoginButton.GetComponent<UISprite>().spriteName = "ui_setting_googleplay_logout";
		}
		else
		{
			googleLoginButton.GetComponent<UISprite>().spriteName = "ui_setting_googleplay_login";
		}
	}

	void _isOnBGM(bool isOn)
	{
		if(isOn == true)
		{
			bgmOff.SetActive(false);
		}
		else
		{
			bgmOff.SetActive(true);
		}
	}

	void _isOnSound(bool isOn)
	{
		if(isOn == true)
		{
			soundOff.SetActive(false);
		}
		else
		{
			soundOff.SetActive(true);
		}
	}

	void _isOnVibrator(bool isOn)
	{
		if(isOn == true)
		{
			vibratorOff.SetActive(false);
		}
		else
		{
			vibratorOff.SetActive(true);
		}
	}

	void _setControlButton(GameData.CONTROL_TYPE controlType)
	{
		if(controlType == GameData.CONTROL_TYPE.BUTTON)
		{
			controlButton.GetComponent<UISprite>().spriteName = "ui_setting_control_button";
		}
		else
		{
			controlButton.GetComponent<UISprite>().spriteName = "ui_setting_control_slice";
		}
	}

	public void onSelectBGM()
	{
		// BGM playback starts or stops at once, while sound and vibrator toggles only change the
		// icon; all three are saved only in onSelectClose.
		GameData.getInstance().configInfo.isOnBGM = !GameData.getInstance().configInfo.isOnBGM;
		_isOnBGM(GameData.getInstance().configInfo.isOnBGM);

		if(GameData.getInstance().configInfo.isOnBGM == true)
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
		_isOnSound(GameData.getInstance().configInfo.isOnSound);
	}

	public void onSelectVibrator()
	{
		GameData.getInstance().configInfo.isOnVibrator = !GameData.getInstance().configInfo.isOnVibrator;
		_isOnVibrator(GameData.getInstance().configInfo.isOnVibrator);
	}

	public void onSelectControl()
	{
		if(GameData.getInstance().playData.controlType == GameData.CONTROL_TYPE.BUTTON)
		{
			GameData.getInstance().playData.controlType = GameData.CONTROL_TYPE.SLIDE;
		}
		else
		{
			GameData.getInstance().playData.controlType = GameData.CONTROL_TYPE.BUTTON;
		}

		// Marks the control scheme as changed so other code reading GameData can react.
		GameData.getInstance().isChangeControl = true;
		_setControlButton(GameData.getInstance().playData.controlType);
	}
	
	public void onSelectCoupon()
	{
		if(_isOpenKeyboard == false)
		{
			// Opens with empty starting text.
			_keyboard = TouchScreenKeyboard.Open("");
			_isOpenKeyboard = true;
		}
	}
	
	public void onSelectEMail()
	{
		PluginManager.getInstance().sendEMail();
	}

	public void onSelectRank()
	{
		AchievementManager.getInstance().showLeaderboard();
	}
	
	public void onSelectAchievement()
	{
		AchievementManager.getInstance().showAchiement();
	}
	
	public void onSelectSaveGame()
	{
		// With no network the tap does nothing and no message is shown.
		if(Application.internetReachability == NetworkReachability.NotReachable)
			return;

		if(GPGSManager.getInstance().isLoginGPGS)
		{
			// Saving runs only after the yes/no popup is confirmed; when not logged in, the tap
			// only tries to log in and the user must tap again.
			GameData.getInstance().getMainGame().showPopup(PopupManager.POPUP_TYPE.YESNO, LanguageManager.getInstance().getSaveText(), _saveGame);
		}
		else
		{
			GameData.getInstance().getMainGame().tryGPGSLogin();
		}
	}

	void _saveGame()
	{
		GameData.getInstance().getMainGame().showConnectPanel("connect");
		// nextExecute decides whether initSaveGame goes on to save or to load; _saveGame and
		// _loadGame differ only in this value.
		GPGSManager.getInstance().nextExecute = GPGSManager.NEXT_EXCUTE.SAVE;
		GPGSGameSave.getInstance().initSaveGame();
	}

	public void onSelectLoadGame()
	{
		if(Application.internetReachability == NetworkReachability.NotReachable)
			return;

		if(GPGSManager.getInstance().isLoginGPGS)
		{
			// Loading follows the same confirm-or-login steps as onSelectSaveGame.
			GameData.getInstance().getMainGame().showPopup(PopupManager.POPUP_TYPE.YESNO, LanguageManager.getInstance().getRestoreText(), _loadGame);
		}
		else
		{
			GameData.getInstance().getMainGame().tryGPGSLogin();
		}
	}

	void _loadGame()
	{
		GameData.getInstance().getMainGame().showConnectPanel("connect");
		GPGSManager.getInstance().nextExecute = GPGSManager.NEXT_EXCUTE.LOAD;
		GPGSGameSave.getInstance().initSaveGame();
	}
	
	public void onSelectHome()
	{
	}




	public void onSelectContinue()
	{
	}
	
	public void onSelectRemoveAds()
	{
	}

	void _completePurchaseItem()
	{
	}
	
	public void onSelectRestorePurchase()
	{
	}

	public void onSelectClose()
	{
		// The toggles are saved here: the three flags are copied into onOffDic, which is then
		// written to SaveData as one string together with the control type.
		GameData.getInstance().onOffDic[GameData.ONOFF_ID.IS_ON_BGM] = GameData.getInstance().configInfo.isOnBGM;
		GameData.getInstance().onOffDic[GameData.ONOFF_ID.IS_ON_SOUND] = GameData.getInstance().configInfo.isOnSound;
		GameData.getInstance().onOffDic[GameData.ONOFF_ID.IS_ON_VIBRATOR] = GameData.getInstance().configInfo.isOnVibrator;

		Debug.Log("SAVE DATA IS ON BGM = " + GameData.getInstance().configInfo.isOnBGM + "   IS ON SOUND = " + GameData.getInstance().configInfo.isOnSound);

		// The control type is stored as the enum's integer value in text form.
		SaveData.getInstance().setData(SaveData.SAVE_DATA.CONTROL_TYPE, System.Convert.ToInt32(GameData.getInstance().playData.controlType).ToString());
		SaveData.getInstance().setData(SaveData.SAVE_DATA.ONOFF, SaveData.getInstance().getDictionaryToString(GameData.getInstance().onOffDic));
		SaveData.getInstance().updateSaveData();

		// The callback runs before the popup is hidden; hiding it triggers OnDisable, which
		// removes SETTING from the popup list.
		if(_completeClosePopup != null)
		{
			_completeClosePopup();
		}
		
		this.gameObject.SetActive(false);
	}
}
