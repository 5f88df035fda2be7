/*
 * Animates the selected train's experience gauge from a starting exp to a target. initTrainExp
 * sets both values and draws the gauge once. Update then adds 1 exp every 0.05 s until the target
 * is reached, redrawing the level, bar and label from GameData.getNextTrainLevel on each tick; a
 * gain of 20, for example, takes about one second.
 */
using UnityEngine;

public class TrainExpManager : MonoBehaviour {

	public UISprite icon;
	public UILabel levelLabel;
	public UISprite gaugeBar;
	public UILabel gaugeLabel;

	float _nowExp;
	float _updateExp;

	int _maxExp;
	float _nowTime;

	int _nowLevel;

	GameData.TRAIN_ID _trainID;

	bool _isActiveGauge = false;

	/// <summary>
	/// Once the target is reached, the gauge keeps redrawing the same values while it stays active.
	/// </summary>
	void Update() {
		if(_isActiveGauge) {
			if(_nowTime >= 0.05f) {
				// 경험치 업
				if(_nowExp < _updateExp) {
					_nowExp++;
				}
				
				_updateGuage();

				_nowTime = 0;
			}

			_nowTime += Time.deltaTime;
		}
	}

	void _updateGuage() {
		GameData.LevelInfo nextTrainLevel = GameData.getInstance().getNextTrainLevel((int)_nowExp);
		levelLabel.text = nextTrainLevel.level.ToString();
		int levelExp = nextTrainLevel.restExp;
		int maxExp = nextTrainLevel.maxExp;
		gaugeBar.fillAmount = (float)levelExp / (float)maxExp;

		string labelStr = levelExp.ToString() + "/" + maxExp.ToString();
		gaugeLabel.text = labelStr;
	}

	/// <summary>
	/// Passes the same value as start and target, so the gauge is drawn once with no animation.
	/// </summary>
	public void initTrainExp() {
		_trainID = GameData.getInstance().selectedTrain;
		GameData.TrainInfo trainInfo = GameData.getInstance().trainInfoDic[_trainID.ToString()];
		GameData.TrainData trainData = GameData.getInstance().getTrainData(_trainID);
		GameData.LevelInfo trainLevel = trainData.getTrainLevel();
		int restExp = trainLevel.restExp;

		initTrainExp(trainInfo.trainID, restExp, restExp);
	}

	/// <summary>
	/// trainID only picks the icon; the level and exp data come from the selected train.
	/// </summary>
	public void initTrainExp(GameData.TRAIN_ID trainID, int nowExp, int updateExp) {

		_trainID = GameData.getInstance().selectedTrain;
		GameData.TrainData trainData = GameData.getInstance().getTrainData(_trainID);
		GameData.LevelInfo trainLevel = trainData.getTrainLevel();
		int maxExp = trainLevel.maxExp;
		_maxExp = maxExp;
		_nowLevel = trainLevel.level;

		icon.spriteName = "ui_character_icon_" + trainID.ToString();
		levelLabel.text = _nowLevel.ToString();

		_nowExp = nowExp;
		_updateExp = updateExp;

		if(nowExp != updateExp) {
			_isActiveGauge = true;
		}

		_updateGuage();
	}
}
