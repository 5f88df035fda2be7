/*
 * Applies a finished run's results to train experience and map progress, then shows the mission
 * result panel and hands off to the score panel. initResultMissionPopup stores a callback from the
 * caller, adds the run's tail count to the selected train's exp and the score to map progress, and
 * starts the gauge animations in TrainExpManager and MapTotalManager. It then sets up three
 * mission cells. onSelectNextButton later runs the stored callback once, possibly after an
 * interstitial ad and a short delay. Interstitial pacing counters live in GameData.playData, so
 * they persist across popups.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ResultMissionPopupManager : MonoBehaviour {

	[System.Serializable]
	public class MapSymbolObject {
		public GameData.MAP_ID mapID;
		public GameObject obj;
	}

	public GameObject resultTitle;
	public GameObject cellPrefab;

	public GameObject mapRailPanel;

	public GameObject mapTotalBg;
	public UISprite mapIcon;
	public UILabel mapDescriptionLabel;
	public UISprite mapTotalGaugeBar;
	public UILabel mapTotalGaugeLabel;

	public GameObject trainBg;
	public UISprite trainIcon;
	public UILabel trainLevelLabel;
	public UISprite trainGaugeBar;
	public UILabel trainGaugeLabel;

	public List<MapSymbolObject> mapObjectList = new List<MapSymbolObject>();

	private System.Action _showResultScorePopup;

	private float _nowExp = 0;
	private float _updateExp = 0;
	private float _nowTail = 0;
	private float _updateTail = 0;

	private bool _isSelectNextButton = false;

	private List<GameObject> _missionCellList = new List<GameObject>();

	/// <summary>
	/// Saves the new train exp first, then passes the old and new totals to TrainExpManager so its
	/// gauge counts up from one to the other; for example, exp 120 with 15 tails animates from 120
	/// to 135.
	/// </summary>
	void _updateTrainExp(int tailCount) {
		GameData.TRAIN_ID trainID = GameData.getInstance().selectedTrain;
		GameData.TrainData trainData = GameData.getInstance().getTrainData(trainID);
		GameData.LevelInfo trainLevel = trainData.getTrainLevel();
		int detectTrainTotalExp = trainData.exp;
		int updateTotalExp = trainData.exp + tailCount;
		GameData.getInstance().updateTrainData(trainID, null, updateTotalExp, false, null, null);
		trainBg.GetComponent<TrainExpManager>().initTrainExp(trainID, detectTrainTotalExp, updateTotalExp);
	}

	/// <summary>
	/// Keeps best as the larger of the stored best and this run's score, and adds the score to the
	/// running total; a map with no data is left unchanged.
	/// </summary>
	void _updateMapBestTotal(GameData.MAP_ID mapID, int score) {
		GameData.MapData mapData = GameData.getInstance().getMapData(mapID);
		if(mapData != null) {
			int bestScore = mapData.best;
			if(score > bestScore) {
				bestScore = score;
			}

			int total = mapData.total;
			total += score;

			GameData.getInstance().updateMapData(mapID, null, null, null, bestScore, total);
		}
	}

	/// <summary>
	/// Advances progress on the map given by getNextMapSequence, using playData.totalScore as its
	/// current exp. A sequence of 0, or one past the last map, means nothing remains, so only the
	/// completed state is shown. The selected map's best and total are updated in every case.
	/// </summary>
	void _updateMapTotal(int score) {

		// 다음 맵을 구함.
		int seq = GameData.getInstance().getNextMapSequence();
		if(seq != 0 && seq <= GameData.getInstance().mapInfoDic.Count) {
			GameData.MAP_ID mapID = GameData.getInstance().getMapIDWithSequence(seq);
			GameData.MapData mapData = GameData.getInstance().getMapData(mapID);
			GameData.MapInfo mapInfo = GameData.getInstance().mapInfoDic[mapID.ToString()];

			int updateDetectExp = GameData.getInstance().playData.totalScore;
			int updateTotalExp = updateDetectExp + score;

			mapTotalBg.GetComponent<MapTotalManager>().initMapTotalManager(mapID, seq, updateDetectExp, updateTotalExp);
			
			// Example: maxExp 1000, totalScore 900 and score 250 give 1150, so this map is stored
			// at 1000 and 150 carries to the next map.
			if(updateTotalExp >= mapInfo.maxExp) {
				// remainingExp 존재하면 다음 맵의 경험치로 넣어줌.
				int remainingExp = updateTotalExp - mapInfo.maxExp;

				GameData.getInstance().updateMapData(mapID, null, true, mapInfo.maxExp);

				seq++;
				if(seq <= GameData.getInstance().mapInfoDic.Count) {
					GameData.MAP_ID nextMapID = GameData.getInstance().getMapIDWithSequence(seq);
					GameData.MapInfo nextMapInfo = GameData.getInstance().mapInfoDic[nextMapID.ToString()];

					// 경험치 넣어줌.
					int restExp = remainingExp;
					bool isComplete = false;
					// The carried exp is capped at the next map's maxExp, which also marks that
					// map complete; e.g. 150 carried into a map with maxExp 100 stores 100, and
					// the other 50 is not passed on.
					if(restExp >= nextMapInfo.maxExp) {
						restExp = nextMapInfo.maxExp;
						isComplete = true;
					}

					GameData.getInstance().updateMapData(nextMapID, true, isComplete, restExp);

					// 업적 달성 조건
					if(mapID >= GameData.MAP_ID.cemetery) {
						AchievementManager.getInstance().setAchievement(GameData.ACHIEVEMENT_TYPE.ACHIEVEMENT_12);
					}

					if(mapID >= GameData.MAP_ID.space) {
						AchievementManager.getInstance().setAchievement(GameData.ACHIEVEMENT_TYPE.ACHIEVEMENT_13);
					}

					if(mapID >= GameData.MAP_ID.lava) {
						AchievementManager.getInstance().setAchievement(GameData.ACHIEVEMENT_TYPE.ACHIEVEMENT_14);
					}

					if(mapID >= GameData.MAP_ID.seabed) {
						AchievementManager.getInstance().setAchievement(GameData.ACHIEVEMENT_TYPE.ACHIEVEMENT_15);
					}

					// Queues an unlock popup holding the id of the map just completed;
					// ResultPopupManager later parses this string back into a MAP_ID. This and the
					// achievements run only when a following map exists.
					GameData.getInstance().unlockPopupInfoList.Add(new GameData.UnlockPopupInfo(GameData.UNLOCK_POPUP_TYPE.MAP, mapID.ToString()));
				}
			}
			else {
				// Below maxExp the map simply stores the new sum.
				GameData.getInstance().updateMapData(mapID, null, null, updateTotalExp);
			}
		}
		else {
			mapTotalBg.GetComponent<MapTotalManager>().showComplete();
		}

		// 획득 점수만 맵 best와 total에 업데이트
		_updateMapBestTotal(GameData.getInstance().selectedMap, score);
	}

	/// <summary>
	/// Must run before the Next button is used, because it stores the callback that
	/// onSelectNextButton invokes; it also clears the double-press guard, so a reused panel accepts
	/// one new press.
	/// </summary>
	public void initResultMissionPopup(int score, int tailCount, System.Action showResultScorePopup) {
		_showResultScorePopup = showResultScorePopup;

		// 기차 경험치
		_updateTrainExp(tailCount);

		// 지도
		_updateMapTotal(score);

		_isSelectNextButton = false;

		// Stage mode shows the result title and every other mode the game-over title;
		// MakePixelPerfect resizes the sprite to its new image.
		if(GameData.getInstance().selectedMode == GameData.MODE_ID.STAGE) {
			resultTitle.GetComponent<UISprite>().spriteName = "ui_gameover_text_gameresult";
			resultTitle.GetComponent<UISprite>().MakePixelPerfect();
		}
		else {
			resultTitle.GetComponent<UISprite>().spriteName = "ui_gameover_text_gameover";
			resultTitle.GetComponent<UISprite>().MakePixelPerfect();
		}

		// Cells are created only on the first call and reused afterwards; their y positions are
		// -11, -48 and -85 for i = 0, 1 and 2.
		if(_missionCellList.Count == 0) {
			for(int i = 0; i < 3; ++i) {
				GameObject cell = Instantiate(cellPrefab) as GameObject;
				cell.transform.parent = this.transform;
				cell.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
				cell.transform.localPosition = new Vector3(0, -11f - i*37, 0);

				cell.GetComponent<MissionCellManager>().initMissionCell(i, null, true);

				_missionCellList.Add(cell);
			}
		}
		else {
			for(int i = 0; i < _missionCellList.Count; ++i) {
				_missionCellList[i].GetComponent<MissionCellManager>().initMissionCell(i, null, true);
			}
		}
	}


	/// <summary>
	/// Ignores repeated presses until the next initResultMissionPopup. When an interstitial was
	/// just requested, the score popup opens 0.35 s later through the coroutine, which is started
	/// by name, so the string must match the method name.
	/// </summary>
	public void onSelectNextButton() {
		if(_isSelectNextButton) {
			return;
		}
		_isSelectNextButton = true;

		if(_showInterstitial()) {
			StartCoroutine("resultScoreDelay");
		}
		else {
			_showResultScorePopup();
		}
	}

	IEnumerator resultScoreDelay() {
		yield return new WaitForSeconds(0.35f);
		_showResultScorePopup();
	}

	void _isReadyInterstitial() {
	}

	/// <summary>
	/// Pacing applies only once playCount reaches 5. Before the first ad, 30 s since
	/// interstitialStartTime and at least one counted result are needed; after that, either 200 s
	/// with 2 results or 60 s with 4. For example, 70 s with a count of 4 shows an ad. Showing an
	/// ad resets the timer and the count; not showing one adds one to the count.
	/// </summary>
	bool _showInterstitial() {
		bool isShow = false;

		// 5회 이상이면
		if(GameData.getInstance().playData.playCount >= 5) {
			// 초시계
			float checkTime = Time.time - GameData.getInstance().playData.interstitialStartTime;

			// 초기 게임 진입 시
			if(!GameData.getInstance().playData.isInitInterstitial) {
				if(checkTime >= 30f && GameData.getInstance().playData.interstitialPlayCount >= 1) {
					isShow = true;
					GameData.getInstance().playData.isInitInterstitial = true;
				}
			}
			else {
				if(checkTime >= 200f && GameData.getInstance().playData.interstitialPlayCount >= 2) {
					isShow = true;
				}
				else if(checkTime >= 60f && GameData.getInstance().playData.interstitialPlayCount >= 4) {
					isShow = true;
				}
			}

			// 초기화
			if(isShow) {
				GameData.getInstance().playData.interstitialStartTime = Time.time;
				GameData.getInstance().playData.interstitialPlayCount = 0;
				GameData.getInstance().getMainGame().showInterstitial();
			}
			else {
				GameData.getInstance().playData.interstitialPlayCount++;
			}
		}

		return isShow;
	}



}
