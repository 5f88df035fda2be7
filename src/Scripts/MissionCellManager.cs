/*
 * Drives one row of the mission list. The row shows either the active mission, with its progress
 * gauge and coin reward, or a countdown until the mission becomes available again. initMissionCell
 * picks the state from the stored start time and the mission's maximum time; _activeMission fills
 * the progress view and _activeComplete starts the countdown. While counting down, Update
 * refreshes the label about once a second through _updateNextTimeLabel, which switches back to the
 * mission view when time runs out. Claiming the reward, or finishing a video ad, rewrites the
 * mission's start time in GameData, which moves the cell between the two states.
 */
using UnityEngine;
using System;

public class MissionCellManager : MonoBehaviour {

	public UISprite icon;

	public UISprite gaugeBar;
	public UILabel gaugeLabel;
	public UISprite resultGaugeBar;
	public UILabel resultGaugeLabel;
	public GameObject resultGaugeComplete;
	public GameObject infoPanel;
	public GameObject resultInfoPanel;
	public GameObject rewardButton;
	public GameObject rewardButtonOn;
	public UISprite rewardIcon;
	public UILabel rewardLabel;
	public UILabel descriptionLabel;
	public UILabel resultDescriptionLabel;
	public UILabel nextTimeLabel;
	public GameObject complete;
	public GameObject videoButton;
	public GameObject videoButtonOff;
	public GameObject videoText;
	public GameObject videoTextOff;

	/// <summary>
	/// Coins added for each claimed reward; the same value is shown on rewardLabel.
	/// </summary>
	readonly int MISSION_REWARD = 200;

	/// <summary>
	/// Seconds gathered since the last countdown refresh; Update resets it once it reaches 1.
	/// </summary>
	float _nowUpdateTime = 0f;
	/// <summary>
	/// Mission start time in milliseconds, kept by _activeComplete for the refreshes in Update.
	/// </summary>
	double _startTime = 0;
	int _index;

	/// <summary>
	/// Set only when progress reaches the goal and cleared on claim, so onSelectReward pays out
	/// once per activation.
	/// </summary>
	bool _isActiveReward = false;
	/// <summary>
	/// True while the countdown runs; Update does nothing otherwise.
	/// </summary>
	bool _isActiveNextTime = false;

	/// <summary>
	/// Optional callback from the caller, run after a reward is claimed.
	/// </summary>
	Action _updateRewardLevel;

	// Update is called once per frame
	void Update () {
		if (_isActiveNextTime) 
		{
			// Each refresh recomputes the remaining time from the current clock, so jitter in
			// deltaTime never builds up in the label.
			if (_nowUpdateTime >= 1) 
			{
				_updateNextTimeLabel(GameData.getInstance().getCurrentMilliseconds(), _startTime, GameData.getInstance().getMissionMaxTime(_index));
				_nowUpdateTime = 0f;
			}
			_nowUpdateTime += Time.deltaTime;
		}
	}

	/// <summary>
	/// Handed to GameData.isLoadVideo in _activeComplete; shows the live video button when an ad is
	/// loaded and the disabled one otherwise.
	/// </summary>
	void _isLoadVideo(bool isLoad)
	{
		if (isLoad) 
		{
			videoButton.SetActive(true);
			videoButtonOff.SetActive(false);
		}
		else
		{
			videoButton.SetActive(false);
			videoButtonOff.SetActive(true);
		}
	}

	/// <summary>
	/// Resets both flags first, so a reused cell does not keep claim or countdown state from its
	/// previous mission; isResult swaps the info panel for the result panel.
	/// </summary>
	public void initMissionCell(int index, Action updateRewardLevel = null, bool isResult = false)
	{
		_index = index;
		_isActiveReward = false;
		_isActiveNextTime = false;
		
		_updateRewardLevel = updateRewardLevel;

		if(LanguageManager.getInstance().languageType == LanguageManager.LANGUAGE_TYPE.KOREAN)
		{
			videoText.GetComponent<UISprite>().spriteName = "ui_mission_button_video_kr";
			videoTextOff.GetComponent<UISprite>().spriteName = "ui_mission_button_video_kr_off";
		}
		else
		{
			videoText.GetComponent<UISprite>().spriteName = "ui_mission_button_video_en";
			videoTextOff.GetComponent<UISprite>().spriteName = "ui_mission_button_video_en_off";
		}

		rewardLabel.text = MISSION_REWARD.ToString();

		if (isResult) 
		{
			infoPanel.SetActive(false);
			resultInfoPanel.SetActive(true);
		}
		else
		{
			infoPanel.SetActive(true);
			resultInfoPanel.SetActive(false);
		}

        // The reward button starts in its off look; _activeMission turns it on only if the goal is
        // met.
        rewardButtonOn.SetActive(false);
        rewardButton.GetComponent<UISprite>().spriteName = "ui_mission_button_coin_2";

		GameData.MissionInfo missionInfo = GameData.getInstance().getMissionData (index);

		double startTime = missionInfo.startTime;
		double maxTime = GameData.getInstance().getMissionMaxTime (index);
		double nowTime = GameData.getInstance().getCurrentMilliseconds ();

		// Start and current times are in milliseconds, while maxTime is in seconds. For example,
		// start 1,000,000 ms, now 4,600,000 ms and max 3600 s give 3600 >= 3600, so the mission
		// view is shown; a start of 0 also means the mission is active.
		if (startTime == 0 || ((nowTime - startTime) / 1000) >= maxTime) 
		{
			_activeMission(index);
		} 
		else 
		{
			_activeComplete(startTime, maxTime);
		}
	}

	/// <summary>
	/// Each mission type casts condition to its own enum to pick the icon and the localized text; a
	/// type not listed keeps the previous icon and leaves the description empty.
	/// </summary>
	void _activeMission(int index)
	{
		GameData.MissionInfo missionInfo = GameData.getInstance().getMissionData (index);

		complete.SetActive (false);
		resultGaugeComplete.SetActive (false);
		resultGaugeLabel.enabled = true;

		GameData.MISSION_TYPE missionType = missionInfo.missionType;
		string missionString = string.Empty;

		if (missionType == GameData.MISSION_TYPE.TRAIN_BEST) 
		{
			GameData.TRAIN_ID trainID = (GameData.TRAIN_ID)missionInfo.condition;
			icon.spriteName = "ui_character_icon_" + trainID.ToString ();
			missionString = LanguageManager.getInstance().getMissionCharacterBest(trainID, missionInfo.conditionCount);
		} 
		else if (missionType == GameData.MISSION_TYPE.TRAIN_TOTAL) 
		{
			GameData.TRAIN_ID trainID = (GameData.TRAIN_ID)missionInfo.condition;
			icon.spriteName = "ui_character_icon_" + trainID.ToString ();
			missionString = LanguageManager.getInstance().getMissionCharacterTotal(trainID, missionInfo.conditionCount);
		} 
		else if (missionType == GameData.MISSION_TYPE.MAP_TOTAL) 
		{
			GameData.MAP_ID mapID = (GameData.MAP_ID)missionInfo.condition;
			icon.spriteName = "ui_background_icon_" + mapID.ToString ();
			missionString = LanguageManager.getInstance().getMissionMapTotal(mapID, missionInfo.conditionCount);
		} 
		else if (missionType == GameData.MISSION_TYPE.MEDAL_TOTAL) 
		{
			GameData.MEDAL_TYPE medalType = (GameData.MEDAL_TYPE)missionInfo.condition;
			icon.spriteName = "ui_medal_icon_" + medalType.ToString ();
			missionString = LanguageManager.getInstance().getMissionGetMedal(medalType, missionInfo.conditionCount);
		} 
		else if (missionType == GameData.MISSION_TYPE.TAIL_TOTAL) 
		{
			icon.spriteName = "ui_mission_icon_tail";
			missionString = LanguageManager.getInstance().getMissionTail(missionInfo.conditionCount);
		} 
		else if (missionType == GameData.MISSION_TYPE.COMBO) 
		{
			GameData.COMBO_TYPE comboType = (GameData.COMBO_TYPE)missionInfo.condition;
			icon.spriteName = "ui_combo_icon_" + comboType.ToString();
			missionString = LanguageManager.getInstance().getMissionCombo (comboType, missionInfo.conditionCount);
		} 
		else if (missionType == GameData.MISSION_TYPE.BONUS_TOTAL) 
		{
			icon.spriteName = "ui_mission_icon_bonus";
			missionString = LanguageManager.getInstance().getMissionBonus (missionInfo.conditionCount);
		} 
		else if (missionType == GameData.MISSION_TYPE.PVP) 
		{
			icon.spriteName = "ui_mission_icon_pvp";
			missionString = LanguageManager.getInstance().getMissionPvp (missionInfo.conditionCount);
		}

		int nowCount = missionInfo.nowCount;
		int conditionCount = missionInfo.conditionCount;
		
		// Goal reached: enables claiming, hides the result gauge text behind the completion mark
		// and lights the reward button.
		if (nowCount >= conditionCount) 
		{
			_isActiveReward = true;
			
			resultGaugeComplete.SetActive(true);
			resultGaugeLabel.enabled = false;
            
            rewardButtonOn.SetActive(true);
            rewardButton.GetComponent<UISprite>().spriteName = "ui_mission_button_coin_1";
		}

		string gaugeText = nowCount.ToString() + "/" + conditionCount.ToString();
		gaugeLabel.text = gaugeText;
		// Fill is the progress fraction; for example, 3 of 5 gives 0.6, and counts past the goal
		// give values above 1.
		gaugeBar.fillAmount = (float)nowCount / (float)conditionCount;
		descriptionLabel.text = missionString;

		resultGaugeLabel.text = gaugeText;
		resultGaugeBar.fillAmount = (float)nowCount / (float)conditionCount;
		resultDescriptionLabel.text = missionString;
	}

	/// <summary>
	/// Shows the completion overlay and asks the plugin whether a video ad is ready, with
	/// _isLoadVideo receiving the answer. The label is filled right away so it is not blank for the
	/// first second.
	/// </summary>
	void _activeComplete(double startTime, double maxTime)
	{
		double nowTime = GameData.getInstance().getCurrentMilliseconds ();
		
		complete.SetActive (true);	
		GameData.getInstance().isLoadVideo = new Action<bool> (_isLoadVideo);
		PluginManager.getInstance().isLoadedVideoAd();

		_updateNextTimeLabel (nowTime, startTime, maxTime);
		_startTime = startTime;

		_isActiveNextTime = true;
	}

	void _updateNextTimeLabel(double nowTime, double startTime, double maxTime)
	{
        // When the wait is over, the countdown stops and the cell returns to the mission view for
        // _index.
        if (((nowTime - startTime) / 1000) >= maxTime) 
		{
			_isActiveNextTime = false;
			_activeMission(_index);
		} 
		else 
		{
			// Remaining whole seconds are split into h:m:s; for example, 3725 s gives 1, 2 and 5,
			// shown as "01:02:05". Hours above 99 show as three digits.
			int nextTime =  (int)(maxTime - ((nowTime - startTime) / 1000));
			int hour = nextTime / 3600;
			int min = ((nextTime % 3600) / 60);
			int sec = nextTime % 60;

			string hourText = hour.ToString();
			if(hour < 10)
			{
				hourText = "0" + hourText;
			}
			string minText = min.ToString();
			if(min < 10)
			{
				minText = "0" + minText;
			}
			string secText = sec.ToString();
			if(sec < 10)
			{
				secText = "0" + secText;
			}

			string nextText = hourText + ":" + minText + ":" + secText;
			nextTimeLabel.text = nextText;
		}
	}

	/// <summary>
	/// _completeShowVideoAds receives the ad result after the analytics events are sent.
	/// </summary>
	public void showVideoAds()
	{
		Debug.Log ("MISSION NEXT BUTTON");

		AnalyticsManager.getInstance().sendFirebase (AnalyticsManager.ANALYTICS_CATEGORY.ads, AnalyticsManager.ANALYTICS_ACTION.video, AnalyticsManager.ANALYTICS_LABEL.mission);
		AnalyticsManager.getInstance().sendGoogleAnalytics (AnalyticsManager.ANALYTICS_CATEGORY.ads, AnalyticsManager.ANALYTICS_ACTION.video, AnalyticsManager.ANALYTICS_LABEL.mission);
		GameData.getInstance().showVideoAds (_completeShowVideoAds);
	}

	void _completeShowVideoAds(bool isComplete)
	{
		if (isComplete) 
		{
			double nowTime = GameData.getInstance().getCurrentMilliseconds();
			// Backdates the start by exactly maxTime, so the wait counts as already over; for
			// example, max 3600 s puts the start 3,600,000 ms in the past.
			double startTime = nowTime - (GameData.getInstance().getMissionMaxTime(_index)) * 1000;
			
			GameData.getInstance().updateMissionData(_index, null, startTime, false);

			_isActiveNextTime = false;
			_activeMission (_index);
		}
	}

	public void onSelectReward()
	{
		if (_isActiveReward) 
		{
            rewardButtonOn.SetActive(false);
            rewardButton.GetComponent<UISprite>().spriteName = "ui_mission_button_coin_2";
			
			_isActiveReward = false;
			// The mission is updated first and then restamped with the current time, so its
			// countdown begins at the moment of the claim.
			GameData.getInstance().setMissionData(_index);

			double nowTime = GameData.getInstance().getCurrentMilliseconds();
			GameData.getInstance().updateMissionData(_index, null, nowTime, false);

			int nextMissionRewardLevelCount = GameData.getInstance().getNextMissionRewardLevelCount(GameData.getInstance().playData.missionLevel);
			int missionClearCount = GameData.getInstance().playData.missionClearCount;
			// The clear count only grows while it is below the threshold for the current mission
			// level, so it stops at that threshold.
			if(missionClearCount < nextMissionRewardLevelCount)
			{
				GameData.getInstance().playData.missionClearCount++;
				SaveData.getInstance().setData(SaveData.SAVE_DATA.MISSION_CLEAR_COUNT, GameData.getInstance().playData.missionClearCount.ToString());
			}

			// Adds the coins, then refreshes the main UI display before
			// GameData.updateCoinCount(true).
			GameData.getInstance().playData.coinCount = GameData.getInstance().playData.coinCount + MISSION_REWARD;
			GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().updateCoinCount();
			GameData.getInstance().updateCoinCount(true);

			if(_updateRewardLevel != null)
			{
				_updateRewardLevel();
			}
			GameData.getInstance().checkMissionComplete();
			GameData.getInstance().getMainGame().playBuySound();
			// Uses the same nowTime just stored, so the countdown starts at the full maxTime.
			_activeComplete(nowTime, GameData.getInstance().getMissionMaxTime(_index));
		}
	}
}
