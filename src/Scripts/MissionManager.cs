/*
 * Runs the mission popup, which shows the mission level, a clear-count gauge, the gem reward and
 * the coin and gem totals. While it is enabled, MISSION is kept in GameData's popupTypeList. Three
 * mission cells are built once and reinitialised on later calls, and each cell gets
 * updateRewardLevel as a callback so its changes redraw the reward state. When the clear count
 * reaches the level's target, updateRewardLevel shows the reward popup and animation and calls
 * _getReward. _getReward resets the count, raises the level, adds the reward to coinCount, checks
 * achievements, saves, and redraws.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionManager : MonoBehaviour {

	public GameObject cellPrefab;
	public GameObject missionBg;
	
	public UILabel missionLevelLabel;
	public UISprite missionRewardGauge;
	public UILabel missionRewardGaugeLabel;
	public GameObject rewardButton;
	public UILabel rewardGemLabel;
    public GameObject rewardButtonOn;
    
    public UILabel coinLabel;
	public UILabel gemLabel;

    public GameObject rewardGetAnimation;


    /// <summary>
    /// Holds the instantiated cells; an empty list means initMission has not built them yet.
    /// </summary>
    List<GameObject> _missionCellList = new List<GameObject>();

	bool _isGetReward = false;

	/// <summary>
	/// The Contains checks keep at most one MISSION entry in the shared list for as long as this
	/// object is active.
	/// </summary>
	void OnEnable()
	{
		if (!GameData.getInstance().popupTypeList.Contains (GameData.POPUP_TYPE.MISSION)) 
		{
			GameData.getInstance().popupTypeList.Add(GameData.POPUP_TYPE.MISSION);
		}
	}
	
	void OnDisable()
	{
		if (GameData.getInstance().popupTypeList.Contains (GameData.POPUP_TYPE.MISSION)) 
		{
			GameData.getInstance().popupTypeList.Remove(GameData.POPUP_TYPE.MISSION);
		}
	}

	public void initMission()
	{
		updateRewardLevel ();

		// Cells are instantiated only on the first call; later calls reuse them and only
		// reinitialise each one by index.
		if (_missionCellList.Count == 0) 
		{
			Debug.Log ("MISSION DATA COUNT = " + GameData.getInstance().missionStringDataList.Count);
			
		    for (int i = 0; i < 3; i++)
			{
				GameObject go = (GameObject)Instantiate (cellPrefab);
				go.transform.parent = missionBg.transform;
				go.transform.localScale = new Vector3 (1f, 1f, 1f);
				// Rows are stacked 43 units apart from y 58, giving 58, 15 and -28.
				go.transform.localPosition = new Vector3 (0, 58 - i * 43, 0);
				
				// Passing updateRewardLevel lets a cell refresh the gauge and reward icon after
				// its own mission changes.
				go.GetComponent<MissionCellManager>().initMissionCell(i, updateRewardLevel);
				_missionCellList.Add (go);
			}
		} 
		else 
		{
			for(int i = 0; i < _missionCellList.Count; i++)
			{
				_missionCellList[i].GetComponent<MissionCellManager>().initMissionCell(i, updateRewardLevel);
			}
		}
	}

	public void _updateCoinGemLabel()
	{
		coinLabel.text = GameData.getInstance().playData.coinCount.ToString ();
		gemLabel.text = GameData.getInstance().playData.gemCount.ToString ();
	}

	public void updateRewardLevel()
	{
		//미션 레벨
		int missionClearCount = GameData.getInstance().playData.missionClearCount;
		int missionLevel = GameData.getInstance().playData.missionLevel;
		int nextMissionRewardLevelCount = GameData.getInstance().getNextMissionRewardLevelCount (missionLevel);
		bool isComplete = false;

		// The ratio is taken before clamping, so it can exceed 1; it only chooses the icon in the
		// incomplete branch.
		float rewardGaugeRatio = (float)missionClearCount / (float)nextMissionRewardLevelCount;

		// Clamping keeps the label at the target; e.g. 7 clears against a target of 5 shows 5/5
		// and grants the reward.
		if (missionClearCount >= nextMissionRewardLevelCount) 
		{
			missionClearCount = nextMissionRewardLevelCount;
			isComplete = true;
		}

		missionLevelLabel.text = missionLevel.ToString();
		string gaugeText = missionClearCount.ToString () + "/" + nextMissionRewardLevelCount.ToString ();
		missionRewardGaugeLabel.text = gaugeText;
		missionRewardGauge.fillAmount = (float)missionClearCount / (float)nextMissionRewardLevelCount;


		_updateCoinGemLabel ();

		int rewardGem = GameData.getInstance().getMissionGemReward (missionLevel);
		rewardGemLabel.text = rewardGem.ToString();

        // The reward is granted without a button press. _getReward calls this method again, and
        // with the count reset to 0 that second pass takes the icon branch unless the new level's
        // target is not positive.
        if (isComplete)
        {
            GameData.getInstance().getMainGame().showRewardPopup(GameData.REWARD_TYPE.COIN, rewardGem);
            rewardGetAnimation.GetComponent<PlayOneShotAnimation>().playOneShot("mission_reward");
            _getReward();
        }
		else
        {
            // Picks one of five icons in 20% bands; e.g. 3 of 5 gives 0.6 and icon 4, and 0 of 5
            // gives icon 1.
            int index = 0;
            if (rewardGaugeRatio >= 0.8f)
            {
                index = 5;
            }
            else if(rewardGaugeRatio >= 0.6f)
            {
                index = 4;
            }
            else if (rewardGaugeRatio >= 0.4f)
            {
                index = 3;
            }
            else if(rewardGaugeRatio >= 0.2f)
            {
                index = 2;
            }
            else
            {
                index = 1;
            }
            string spriteName = "ui_mission_reward_icon" + index.ToString();
            rewardButton.GetComponent<UISprite>().spriteName = spriteName;
        }
    }

	/// <summary>
	/// The checks are cumulative, so level 10 sets achievements 18, 17 and 16 in one call.
	/// </summary>
	void _checkMissionAchievement()
	{
		int missionLevel = GameData.getInstance().playData.missionLevel;

		if (missionLevel >= 10) 
		{
			AchievementManager.getInstance().setAchievement(GameData.ACHIEVEMENT_TYPE.ACHIEVEMENT_18);
		}

		if (missionLevel >= 5) 
		{
			AchievementManager.getInstance().setAchievement(GameData.ACHIEVEMENT_TYPE.ACHIEVEMENT_17);
		}

		if (missionLevel >= 2) 
		{
			AchievementManager.getInstance().setAchievement(GameData.ACHIEVEMENT_TYPE.ACHIEVEMENT_16);
		}
	}

	void _getReward()
	{
		int missionLevel = GameData.getInstance().playData.missionLevel;
		// The reward is read for the current level before the level is incremented below.
		int rewardGem = GameData.getInstance().getMissionGemReward (missionLevel);

		GameData.getInstance().playData.missionClearCount = 0;
		GameData.getInstance().playData.missionLevel = GameData.getInstance().playData.missionLevel + 1;
		GameData.getInstance().playData.coinCount = GameData.getInstance().playData.coinCount + rewardGem;
		GameData.getInstance().updateCoinCount (false);

		_checkMissionAchievement();

		// The new count and level are stored as strings, and updateSaveData then commits them.
		SaveData.getInstance().setData (SaveData.SAVE_DATA.MISSION_CLEAR_COUNT, GameData.getInstance().playData.missionClearCount.ToString());
		SaveData.getInstance().setData (SaveData.SAVE_DATA.MISSION_LEVEL, GameData.getInstance().playData.missionLevel.ToString());
		SaveData.getInstance().updateSaveData ();

		GameData.getInstance().getMainGame().playBuySound();

		updateRewardLevel ();
	}

    public void onGetReward()
    {
        if (_isGetReward)
        {
            _getReward();
        }
    }

    public void onSelectClose()
    {
        // Deactivating triggers OnDisable, which removes MISSION from popupTypeList.
        gameObject.SetActive(false);
    }
}
