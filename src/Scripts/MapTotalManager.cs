/*
 * Shows the map-progress panel, with an icon, a name and a fill gauge of experience toward the
 * next map's maxExp. initMapTotalManager(mapID) reads the chosen map's data and the player's total
 * score, toggles the gauge-complete mark, and hands both values to the four-argument overload.
 * That overload draws the gauge and arms an animation only when its two experience values differ.
 * While armed, Update steps _mapExp by 5 per frame toward _updateExp, and _updateGuage redraws
 * each frame, moving to the next map sequence whenever the gauge fills.
 */
using UnityEngine;

public class MapTotalManager : MonoBehaviour {

	public UISprite iconSprite;
	public UILabel iconLabel;
	public UILabel descriptionLabel;
	public GameObject gaugeBg;
	public UISprite gaugeBar;
	public UILabel gaugeLabel;
	public GameObject gaugeComplete;
	public GameObject complete;

	int _mapExp;
	float _nowExp;
	float _updateExp;
	int _maxExp;
	float _nowTime = 0f;

	int _nextMapSequence;

	bool _isActiveGauge = false;

	void Update () 
	{
		if (_isActiveGauge) 
		{
			if(_nowExp < _updateExp)
			{
				// When fewer than 5 remain, only the remainder is added so the gauge lands exactly
				// on the target; e.g. _nowExp 12 and _updateExp 15 add 3 to _mapExp.
				if(_nowExp + 5f >= _updateExp)
				{
					_mapExp = _mapExp + (int)(_updateExp - _nowExp);
					_nowExp = _updateExp;
				}
				else
				{
					_nowExp = _nowExp + 5f;
					_mapExp = _mapExp + 5; 
				}
			}
			// Runs on every active frame, also after the target is reached, so the fill and the
			// map-advance check always use the latest _mapExp.
			_updateGuage();
		}
	}

	/// <summary>
	/// maxExp comes from the map at _nextMapSequence, not the map passed to init, so after an
	/// advance the same _mapExp is measured against the next map's maxExp.
	/// </summary>
	void _updateGuage()
	{
		GameData.MAP_ID mapID = GameData.getInstance().getMapIDWithSequence(_nextMapSequence);
		GameData.MapInfo mapInfo = GameData.getInstance().mapInfoDic[mapID.ToString()];
		int nowExp = _mapExp;
		int maxExp = mapInfo.maxExp;
		gaugeBar.fillAmount = (float)nowExp / (float)maxExp;
		string gaugeText = nowExp.ToString () + "/" + (maxExp).ToString ();
		gaugeLabel.text = gaugeText;
		
		if (nowExp >= maxExp) 
		{
			_nextMapSequence++;
			// A sequence past the dictionary count means there is no further map; e.g. with 4
			// maps, reaching sequence 5 shows complete and stops the animation.
			if(_nextMapSequence > GameData.getInstance().mapInfoDic.Count)
			{
				complete.SetActive(true);
				
				_isActiveGauge = false;
			}
			else
			{
				_updateMapIcon(GameData.getInstance().getMapIDWithSequence(_nextMapSequence));
			}
		}
	}

	void _updateMapIcon(GameData.MAP_ID mapID)
	{
		bool isActive = false;
		if (GameData.getInstance().getMapData(mapID).isGet) 
		{
			isActive = true;
		}
		
		// The icon sprite name is built from the map ID; maps whose data has isGet false use the
		// _off variant.
		string frontSpriteName = "ui_background_icon_" + mapID.ToString ();
		if (!isActive) 
		{
			frontSpriteName = frontSpriteName + "_off";
		}
		iconSprite.spriteName = frontSpriteName;
		iconLabel.text = GameData.getInstance().mapInfoDic[mapID.ToString()].getNameText ();
	}

	public void showComplete()
	{
		complete.SetActive (true);
	}

	public void initMapTotalManager(GameData.MAP_ID mapID) 
	{
		GameData.MapInfo mapInfo = GameData.getInstance().mapInfoDic[mapID.ToString()];
		GameData.MapData mapData = GameData.getInstance().getMapData(mapID);
		Debug.Log ("SELECT MAP = " + mapID + "   EXP = " + mapData.exp);

		int playerExp = GameData.getInstance().playData.totalScore;
		int nextMapSequence = GameData.getInstance().getNextMapSequence();
		
		// An active map hides the numeric label and shows the gauge-complete mark instead.
		if (mapData != null && mapData.isActive) 
		{
			gaugeLabel.enabled = false;
			gaugeComplete.SetActive(true);
		} 
		else 
		{
			gaugeLabel.enabled = true;
			gaugeComplete.SetActive(false);
		}

		// The total score is passed as both current and target, so this path draws a static gauge
		// and never arms the Update animation.
		initMapTotalManager (mapID, nextMapSequence, playerExp, playerExp);
	}

	public void initMapTotalManager(GameData.MAP_ID mapID, int nextSequence, int nowExp, int updateExp)
	{
		complete.SetActive (false);
		int playerExp = nowExp;
		int maxExp = GameData.getInstance().mapInfoDic[mapID.ToString()].maxExp;
		
		_nextMapSequence = nextSequence;
		// Sequence 0 shows the complete marker and skips the icon and gauge setup.
		if (_nextMapSequence == 0) 
		{
			complete.SetActive (true);
		} 
		else 
		{
			_updateMapIcon (mapID);
			
			
			gaugeBar.fillAmount = (float)playerExp / (float)maxExp;
			string gaugeText = playerExp.ToString () + "/" + (maxExp).ToString ();
			gaugeLabel.text = gaugeText;
			
			// Animation state is set only when the two values differ; otherwise the gauge stays as
			// drawn and Update does nothing.
			if (nowExp != updateExp) 
			{
				_nowExp = nowExp;
				_mapExp = nowExp;
				_updateExp = updateExp;
				_maxExp = maxExp;
				_isActiveGauge = true;
			}
		}
	}

	public void updateTotalManager(GameData.MAP_ID mapID) 
	{
		initMapTotalManager(mapID);
	}
	
}
