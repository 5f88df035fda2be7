/*
 * Chooses which result panel follows a run and chains the unlock popups that come after it.
 * updateResultUI records the score data and shows either the bonus panel (on the bonus map) or the
 * mission panel, giving the mission panel _showResultScorePopup as its Next callback. When that
 * callback runs, it swaps to the score panel, records a new best, and queues newly earned unlocks.
 * It then shows the unlocks one by one from GameData.unlockPopupInfoList.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResultPopupManager : MonoBehaviour {

	public GameObject resultMissionPanel;
	public GameObject resultScorePanel;
	public GameObject resultBonusPanel;

	int _score;
	int _coinCount;
	int _tailCount;

	bool _isStageClear;

	bool _isShowResultMission;

	/// <summary>
	/// True from updateResultUI until _showResultScorePopup runs.
	/// </summary>
	public bool isShowResultMission {
		get {
			return _isShowResultMission;
		}
	}

	// Use this for initialization
	void Start () {

	}

	/// <summary>
	/// updateMissionScore receives true only on the bonus map. For sounds, only a cleared stage in
	/// stage mode plays the clear sound; every other result plays the game-over sound.
	/// </summary>
	public void updateResultUI(GameData.ScoreData scoreData) {
		_score = scoreData.score;
		_coinCount = scoreData.coinCount;
		_tailCount = scoreData.tailCount;

		_isStageClear = scoreData.isStageClear;

		_isShowResultMission = true;

		// bonus
		if(GameData.getInstance().selectedMap == GameData.MAP_ID.bonus) {
			GameData.getInstance().updateMissionScore(scoreData, true);
			resultScorePanel.SetActive(false);
			resultMissionPanel.SetActive(false);
			resultBonusPanel.SetActive(true);
			resultBonusPanel.GetComponent<ResultBonusPopupManager>().initBonusPopup(_coinCount);

			GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().bottomUI.SetActive(true);
		}
		else {
			GameData.getInstance().updateMissionScore(scoreData, false);
			resultScorePanel.SetActive(false);
			resultBonusPanel.SetActive(false);
			resultMissionPanel.SetActive(true);
			resultMissionPanel.GetComponent<ResultMissionPopupManager>().initResultMissionPopup(_score, _tailCount, _showResultScorePopup);
		}


		// result stage sound
		// stage clear
		if(GameData.getInstance().selectedMode == GameData.MODE_ID.STAGE) {
			if(_isStageClear) {
				GameData.getInstance().getMainGame().playClearSound();
			}
			else {
				GameData.getInstance().getMainGame().playGameOverSound();
			}
		}
		// normal
		else {
			GameData.getInstance().getMainGame().playGameOverSound();
		}


	}
	
	/// <summary>
	/// Queues an unlock popup for each train that is not yet owned but now meets its unlock
	/// condition, using the dictionary key as contentsID. It also unlocks stage mode once bestScore
	/// reaches UNLOCK_STAGE_MODE. Save data is written once, and only if something changed.
	/// </summary>
	void _checkUnlockContents() {

		bool isUpdate = false;

		foreach(KeyValuePair<string, GameData.TrainInfo> info in GameData.getInstance().trainInfoDic) {
			GameData.TrainData trainData = GameData.getInstance().getTrainData(info.Value.trainID);
			if(!trainData.isGet && GameData.getInstance().getIsUnlockTrain(info.Value.trainID)) {
				GameData.getInstance().unlockPopupInfoList.Add(new GameData.UnlockPopupInfo(GameData.UNLOCK_POPUP_TYPE.CHARACTER, info.Key));
				GameData.getInstance().unlockTrain(info.Value.trainID, false);
				isUpdate = true;
			}
		}

		// stage mode unlock
		if(!GameData.getInstance().onOffDic[GameData.ONOFF_ID.IS_UNLOCK_STAGE]) {
			if(GameData.getInstance().playData.bestScore >= GameData.getInstance().UNLOCK_STAGE_MODE) {
				GameData.getInstance().unlockPopupInfoList.Add(new GameData.UnlockPopupInfo(GameData.UNLOCK_POPUP_TYPE.STAGE_MODE, string.Empty));
				GameData.getInstance().updateOnOff(GameData.ONOFF_ID.IS_UNLOCK_STAGE, true, false);
				GameData.getInstance().updateOnOff(GameData.ONOFF_ID.IS_NEW_MODE, true, false);
				isUpdate = true;
			}
		}


		if(isUpdate) {
			SaveData.getInstance().updateSaveData();
		}
	}

	/// <summary>
	/// Shows the head of the queue and removes it. Passing this method as the close callback makes
	/// each popup open the next, so the queue drains one popup at a time; the stage-mode popup
	/// passes null, which stops the chain there. contentsID must be an enum member name, because
	/// Enum.Parse throws otherwise.
	/// </summary>
	void _showUnlockPopup() {
		if(GameData.getInstance().unlockPopupInfoList.Count > 0) {
			GameData.UnlockPopupInfo popupInfo = GameData.getInstance().unlockPopupInfoList[0];
			if(popupInfo.type == GameData.UNLOCK_POPUP_TYPE.CHARACTER) {
				GameData.getInstance().getMainGame().showUnlockPopup(GameData.UNLOCK_TYPE.TRAIN, (GameData.TRAIN_ID)System.Enum.Parse(typeof(GameData.TRAIN_ID), popupInfo.contentsID), null, null, _showUnlockPopup);
			}
			else if(popupInfo.type == GameData.UNLOCK_POPUP_TYPE.TAIL) {
				GameData.getInstance().getMainGame().showUnlockPopup(GameData.UNLOCK_TYPE.TAIL, null, (GameData.TAIL_ID)System.Enum.Parse(typeof(GameData.TAIL_ID), popupInfo.contentsID), null, _showUnlockPopup);
			}
			else if(popupInfo.type == GameData.UNLOCK_POPUP_TYPE.MAP) {
				GameData.getInstance().getMainGame().showUnlockPopup(GameData.UNLOCK_TYPE.MAP, null, null, (GameData.MAP_ID)System.Enum.Parse(typeof(GameData.MAP_ID), popupInfo.contentsID), _showUnlockPopup);
			}
			else if(popupInfo.type == GameData.UNLOCK_POPUP_TYPE.STAGE_MODE) {
				GameData.getInstance().getMainGame().showUnlockPopup(GameData.UNLOCK_TYPE.STAGE_MODE, null, null, null, null);
			}

			GameData.getInstance().unlockPopupInfoList.RemoveAt(0);
		}
		// stage mode의 모든 level을 클리어했을 경우.
		else {
			// With the queue empty, a stage-mode run whose levels are all cleared gets the
			// all-clear popup instead.
			if(GameData.getInstance().selectedMode == GameData.MODE_ID.STAGE && GameData.getInstance().getStageModeAllClear()) {
				GameData.getInstance().getMainGame().showUnlockPopup(GameData.UNLOCK_TYPE.STAGE_ALLCLEAR, null, null, null, null);
			}
		}
	}

	/// <summary>
	/// Order matters here. The score panel is set up before bestScore is raised, so it compares
	/// against the old best and can flag a new record. The unlock check runs afterwards because the
	/// stage-mode unlock reads the updated bestScore.
	/// </summary>
	void _showResultScorePopup() {
		_isShowResultMission = false;

		resultMissionPanel.SetActive(false);
		GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().bottomUI.SetActive(true);
		resultScorePanel.SetActive(true);
		resultScorePanel.GetComponent<ResultScorePopupManager>().initResultScorePopup(_score, _tailCount, _coinCount, _isStageClear);

		// 최고점을 넘어설 경우
		if(_score > GameData.getInstance().playData.bestScore) {
			GameData.getInstance().playData.bestScore = _score;
			SaveData.getInstance().setData(SaveData.SAVE_DATA.BEST_SCORE, GameData.getInstance().playData.bestScore.ToString());
			SaveData.getInstance().updateSaveData();
		}

		AchievementManager.getInstance().setScore(_score);

		// unlock 될 조건이 검사되어서 popup에 넣음.
		_checkUnlockContents();
		_showUnlockPopup();
	}
}
