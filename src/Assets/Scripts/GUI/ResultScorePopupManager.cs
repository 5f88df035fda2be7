/*
 * Fills the score panel shown after the mission panel and handles its bonus and video-reward
 * buttons. initResultScorePopup sets the bonus tail gauge, asks the plugin whether a video ad is
 * loaded, and fills either the normal-mode score view or the stage-mode view. In stage mode, a
 * clear adds a star, advances the selected level and saves progress. The video button grants
 * RESULT_VIDEO_COIN_REWARD coins after a completed ad, and the bonus button starts a run on the
 * bonus map and resets the gauge.
 */
using UnityEngine;

public class ResultScorePopupManager : MonoBehaviour {

	public GameObject resultTitle;
	public UILabel scoreLabel;
	public GameObject bestNew;
	public UILabel bestScoreLabel;
	public UILabel nowScore;
	public UILabel coinCountLabel;

	public UISprite rewardMedal;
	public UISprite bonusGaugeBar;
	public UILabel bonusGaugeLabel;
	public GameObject bonusButton;
	public GameObject bonusButtonOff;

	public GameObject medalPanel;
	public GameObject videoPanel;
	public GameObject videoButton;

	public GameObject normalModePanel;
	public GameObject stageModePanel;

	public UILabel stageLevelLabel;
	public GameObject stageResultClearPanel;
	public GameObject stageResultClearStar1;
	public GameObject stageResultClearStar2;
	public GameObject stageResultClearStar3;
	public UISprite stageResultText;

	/// <summary>
	/// Clamps the tail count to MAX_BONUS_TAIL and stores it as bonusTotalCount, replacing the old
	/// value. For example, with a maximum of 50, 62 tails shows 50/50 with a full bar and enables
	/// the bonus button, while 20 shows 20/50 with a 0.4 fill and the disabled button. Both buttons
	/// are hidden first so that only one ends up visible.
	/// </summary>
	void _updateTailCount(int tailCount) {
		bonusButton.SetActive(false);
		bonusButtonOff.SetActive(false);

		bool isComplete = false;
		int tailTotalCount = tailCount;
		int maxTailTotalCount = GameData.getInstance().MAX_BONUS_TAIL;
		if(tailTotalCount >= maxTailTotalCount) {
			tailTotalCount = maxTailTotalCount;
			isComplete = true;
		}


		GameData.getInstance().playData.bonusTotalCount = tailTotalCount;

		SaveData.getInstance().setData(SaveData.SAVE_DATA.BONUS_TAIL_COUNT, GameData.getInstance().playData.bonusTotalCount.ToString());

		string labelStr = tailTotalCount.ToString() + "/" + maxTailTotalCount.ToString();
		bonusGaugeLabel.text = labelStr;
		bonusGaugeBar.fillAmount = ((float)tailTotalCount / (float)maxTailTotalCount);

		if(isComplete) {
			bonusButton.SetActive(true);
		}
		else {
			bonusButtonOff.SetActive(true);
		}
	}

	/// <summary>
	/// Callback for the video-ad load state: a loaded ad shows the video panel, otherwise the panel
	/// is hidden.
	/// </summary>
	void _isLoadVideo(bool isLoad) {
		if(isLoad) {
			_showVideoPanel();
		}
		else {
			_hideVideoPanel();
		}
	}

		/// <summary>
		/// Expects playData.bestScore to still hold the previous best, which ResultPopupManager
		/// ensures by raising it only after this call.
		/// </summary>
		public void initResultScorePopup(int score, int tailCount, int coinCount, bool isStageClear=false) {
		_updateTailCount(tailCount);
		_hideVideoPanel();

		normalModePanel.SetActive(false);
		stageModePanel.SetActive(false);

		// The video panel starts hidden, and _isLoadVideo is registered on GameData before the
		// plugin query so that a load result can switch the panel on.
		GameData.getInstance().isLoadVideo = _isLoadVideo;
		PluginManager.getInstance().isLoadedVideoAd();
		if(GameData.getInstance().selectedMode == GameData.MODE_ID.NORMAL) {
			resultTitle.GetComponent<UISprite>().spriteName = "ui_gameover_text_gameover";
			resultTitle.GetComponent<UISprite>().MakePixelPerfect();

			bestNew.SetActive(false);

			normalModePanel.SetActive(true);

			nowScore.text = score.ToString();

			// A higher score shows the new-best badge and displays the score as the best; nothing
			// is saved here.
			int bestScore = GameData.getInstance().playData.bestScore;
			if(score > bestScore) {
				bestNew.SetActive(true);
				bestScore = score;
			}

			bestScoreLabel.text = bestScore.ToString();

			rewardMedal.spriteName = "ui_medal_icon_" + GameData.getInstance().getMedalType(score);

			// Counts normal-mode results; _isActiveVideoPanel compares this count with 5.
			GameData.getInstance().playData.videoPlayCount++;
		}
		else if(GameData.getInstance().selectedMode == GameData.MODE_ID.STAGE) {
			stageModePanel.SetActive(true);

			// stageIndex is read before any advance, so labels and analytics show the level just
			// played, one-based: index 0 shows 1.
			int stageIndex = System.Convert.ToInt32(GameData.getInstance().playData.selectedStageLevel);

			resultTitle.GetComponent<UISprite>().spriteName = "ui_gameover_text_gameresult";
			resultTitle.GetComponent<UISprite>().MakePixelPerfect();


			stageResultClearPanel.SetActive(false);
			stageResultText.enabled = false;
			if(isStageClear) {
				stageResultClearPanel.SetActive(true);

				AnalyticsManager.getInstance().sendGoogleAnalytics(AnalyticsManager.ANALYTICS_CATEGORY.stage, AnalyticsManager.ANALYTICS_ACTION.stage_clear, (stageIndex+1).ToString());

				// Each clear adds one star, up to 3; e.g. a level with 2 stars goes to 3 and stays
				// at 3 on later clears. The whole dictionary is saved as one string.
				int starCount = GameData.getInstance().stageModeLevelDic[GameData.getInstance().playData.selectedStageLevel];
				starCount++;
				if(starCount > 3) {
					starCount = 3;
				}
				GameData.getInstance().stageModeLevelDic[GameData.getInstance().playData.selectedStageLevel] = starCount;

				SaveData.getInstance().setData(SaveData.SAVE_DATA.STAGE_MODE_LEVEL, SaveData.getInstance().getDictionaryToString(GameData.getInstance().stageModeLevelDic));

				// The selected level advances only while it is below STAGE_MAX, so clearing the
				// last level keeps it selected; bestStage records the highest level reached.
				if(GameData.getInstance().playData.selectedStageLevel < GameData.MODE_STAGE_ID.STAGE_MAX) {
					GameData.getInstance().playData.selectedStageLevel++;

					// 최고 기록이 경신되었을 때
					int detectStage = System.Convert.ToInt32(GameData.getInstance().playData.selectedStageLevel);
					if(detectStage > GameData.getInstance().playData.bestStage) {
						GameData.getInstance().playData.bestStage = detectStage;
						SaveData.getInstance().setData(SaveData.SAVE_DATA.BEST_STAGE, GameData.getInstance().playData.bestStage.ToString());
					}

					Debug.Log("SELECTED STAGE LEVEL = " + GameData.getInstance().playData.selectedStageLevel);
					SaveData.getInstance().setData(SaveData.SAVE_DATA.SELECTED_STAGE_LEVEL, System.Convert.ToInt32(GameData.getInstance().playData.selectedStageLevel).ToString());
				}

				// Writes the star, level and best-stage changes set above.
				SaveData.getInstance().updateSaveData();


				stageResultClearStar1.SetActive(false);
				stageResultClearStar2.SetActive(false);
				stageResultClearStar3.SetActive(false);

				string prefixSpriteName = "ui_gameover_stage_star";
				// Each star's frame animation (6 frames, 0.15 s each) is registered once and
				// reused by later popups.
				if(!stageResultClearStar1.GetComponent<AnimationManager>().existAnimationName(prefixSpriteName)) {
					// animation set
					stageResultClearStar1.GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.NGUI, prefixSpriteName, 6, 0.15f);
				}
				if(!stageResultClearStar2.GetComponent<AnimationManager>().existAnimationName(prefixSpriteName)) {
					// animation set
					stageResultClearStar2.GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.NGUI, prefixSpriteName, 6, 0.15f);
				}
				if(!stageResultClearStar3.GetComponent<AnimationManager>().existAnimationName(prefixSpriteName)) {
					// animation set
					stageResultClearStar3.GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.NGUI, prefixSpriteName, 6, 0.15f);
				}

				// Shows as many stars as the level now has, with each extra star starting 0.5 s
				// after the previous one; the else branch covers 3, the cap.
				if(starCount == 1) {
					stageResultClearStar1.SetActive(true);
					stageResultClearStar1.GetComponent<AnimationManager>().playAnimation(prefixSpriteName);
				}
				else if(starCount == 2) {
					stageResultClearStar1.SetActive(true);
					stageResultClearStar2.SetActive(true);
					stageResultClearStar1.GetComponent<AnimationManager>().playAnimation(prefixSpriteName);
					stageResultClearStar2.GetComponent<AnimationManager>().playAnimationStartDelay(prefixSpriteName, 0.5f);
				}
				else {
					stageResultClearStar1.SetActive(true);
					stageResultClearStar2.SetActive(true);
					stageResultClearStar3.SetActive(true);
					stageResultClearStar1.GetComponent<AnimationManager>().playAnimation(prefixSpriteName);
					stageResultClearStar2.GetComponent<AnimationManager>().playAnimationStartDelay(prefixSpriteName, 0.5f);
					stageResultClearStar3.GetComponent<AnimationManager>().playAnimationStartDelay(prefixSpriteName, 1.0f);
				}


				stageLevelLabel.text = (stageIndex + 1).ToString();
			}
			else {
				AnalyticsManager.getInstance().sendGoogleAnalytics(AnalyticsManager.ANALYTICS_CATEGORY.stage, AnalyticsManager.ANALYTICS_ACTION.stage_failed, (stageIndex+1).ToString());

				stageResultText.enabled = true;
				stageLevelLabel.text = (stageIndex + 1).ToString();
			}


			// In stage mode the medal is chosen from the stage index rather than from the score.
			rewardMedal.spriteName = "ui_medal_icon_" + GameData.getInstance().getMedalType(stageIndex);
		}


		coinCountLabel.text = coinCount.ToString();
	}

	void _hideVideoPanel() {
		videoPanel.SetActive(false);
		medalPanel.transform.localPosition = new Vector3(0f, 0f, 0f);
	}

	/// <summary>
	/// Shifts the medal panel 35 units left to make room for the video panel; the reward button is
	/// given _updateVideoButton, which shows the panel again.
	/// </summary>
	void _showVideoPanel() {
		videoPanel.SetActive(true);
		videoButton.GetComponent<RewardSlotButtonManager>().initRewardSlotButton(_updateVideoButton);

		medalPanel.transform.localPosition = new Vector3(-35f, 0f, 0f);
	}

	void _updateVideoButton() {
		_showVideoPanel();
	}

	/// <summary>
	/// A videoStartTime of 0 means no video has been watched, and then 5 normal-mode results are
	/// required; after a watched video, 120 s must pass since it completed. Even then, the method
	/// returns true only if GameData reports a video as ready.
	/// </summary>
	bool _isActiveVideoPanel() {
		bool isActive = false;
		// 한 번도 본 적이 없을 때
		if(GameData.getInstance().playData.videoStartTime == 0) {
			// play count가 넘어서는 경우
			if(GameData.getInstance().playData.videoPlayCount >= 5) {
				isActive = true;
			}
		}
		// 본 적이 있을 경우(시간 확인)
		else {
			float checkTime = Time.time - GameData.getInstance().playData.videoStartTime;
			if(checkTime >= 120f) { // 2 min
				isActive = true;
			}
		}

		if(isActive) {
			return GameData.getInstance().getIsReadyVideo();
		}
		else {
			return false;
		}
	}

	/// <summary>
	/// Reports the tap to both analytics services before requesting the ad; completeVideoAds then
	/// receives whether the ad was watched to the end.
	/// </summary>
	public void onSelectVideButton() {
		AnalyticsManager.getInstance().sendFirebase(AnalyticsManager.ANALYTICS_CATEGORY.ads, AnalyticsManager.ANALYTICS_ACTION.video, AnalyticsManager.ANALYTICS_LABEL.result_popup);
		AnalyticsManager.getInstance().sendGoogleAnalytics(AnalyticsManager.ANALYTICS_CATEGORY.ads, AnalyticsManager.ANALYTICS_ACTION.video, AnalyticsManager.ANALYTICS_LABEL.result_popup);
		GameData.getInstance().showVideoAds(completeVideoAds);
	}

	/// <summary>
	/// Only a completed video records the time, adds the coins, refreshes the coin display, shows
	/// the reward popup and hides the panel; an incomplete one leaves the panel as it was.
	/// </summary>
	void completeVideoAds(bool isComplete) {
		if(isComplete) {
			GameData.getInstance().playData.videoStartTime = Time.time;
			GameData.getInstance().playData.coinCount += GameData.getInstance().RESULT_VIDEO_COIN_REWARD;
			GameData.getInstance().updateCoinCount();
			
			GameData.getInstance().getMainGame().showRewardPopup(GameData.REWARD_TYPE.COIN, GameData.getInstance().RESULT_VIDEO_COIN_REWARD);
			_hideVideoPanel();
		}
	}

	/// <summary>
	/// Saves the current map in beforeSelectedMap before switching to the bonus map, then resets
	/// the bonus gauge to 0 and saves it. Finally it hides the main and result UI, shows the
	/// in-game top UI and starts the run.
	/// </summary>
	public void onSelectBonusButton() {
		GameData.getInstance().menuType = GameData.MENU_TYPE.GAME;
		GameData.getInstance().beforeSelectedMap = GameData.getInstance().selectedMap;
		GameData.getInstance().selectedMap = GameData.MAP_ID.bonus;
		GameData.getInstance().playData.bonusTotalCount = 0;
		SaveData.getInstance().setData(SaveData.SAVE_DATA.BONUS_TAIL_COUNT, GameData.getInstance().playData.bonusTotalCount.ToString());
		SaveData.getInstance().updateSaveData();

		GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).SetActive(false);
		GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.RESULT).SetActive(false);
		GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.GAME_TOP).SetActive(true);

		GameData.getInstance().getMainGame().startGame();
		GameData.getInstance().isStartGame = true;
	}
}
