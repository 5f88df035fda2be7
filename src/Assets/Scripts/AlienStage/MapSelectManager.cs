/*
 * Drives the map selection screen. It shows a rail of map symbols, arrow buttons that step through
 * active maps by sequence with wraparound, and a select button. Depending on the shown map, the
 * select button confirms an owned map, offers to buy a coin-type map, or shows the unlock mission.
 * initMapSelectUI builds or refreshes the symbols, starts from the saved selected map and calls
 * _selectMap. _selectMap refreshes the panels, slides the rail so the symbol is centred, and
 * previews the map's background and rails through the main game. It also sets _isGetMap and
 * _isActiveBuy, which decide what onSelectButton does. A purchase runs onSelectButton, then the
 * buyButton confirmation, then onBuyButton, which spends the coins, unlocks the map and saves.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapSelectManager : MonoBehaviour
{
    public GameObject mapSymbolPrefab;
    
    public GameObject mapIngBg;
    public GameObject mapCommingSoonBg;
    public GameObject mapLockBg;
    public GameObject mapUnlockBg;
    public UILabel mapNameLabel;
    public GameObject mapRailPanel;
    public GameObject mapTrain;

    public GameObject mapTotalBg;
    public UISprite mapIcon;
    public UISprite mapGaugeBar;
    public GameObject mapDescriptionBg;
    public UILabel mapDescriptionLabel;
    public GameObject selectButton;
    public GameObject selectButtonPanel;
    public UISprite selectButtonIcon;
    public UILabel selectButtonLabel;

    public GameObject buyButton;

    public UISprite mapIngIcon;

    public UILabel totalLabel;
    public UILabel bestLabel;
    public UISprite bestText;

    public UISprite mapLockIcon;
    
    private string _selectPointOn;
    private string _selectPointOff;
    
    /// <summary>
    /// Sequence of the map now shown. Map sequences start at 1, and the arrows wrap at the numeric
    /// value of MAP_ID.max.
    /// </summary>
    private int _mapSequence;
    
    /// <summary>
    /// Built once by _updateMapSymbol: one symbol per map info, plus a final MAP_ID.max
    /// placeholder.
    /// </summary>
    private List<GameObject> _mapObjectList = new List<GameObject>();

    /// <summary>
    /// True when the shown map's unlock condition is met; select then saves that map as the chosen
    /// one.
    /// </summary>
    private bool _isGetMap = false;
    /// <summary>
    /// True when the shown map is an unfinished coin-mission map; select then opens the buy
    /// confirmation or the coin shop.
    /// </summary>
    private bool _isActiveBuy = false;
    /// <summary>
    /// Tracks whether the buy confirmation is showing, so onBuyBgButton can dismiss it.
    /// </summary>
    private bool _isActiveBuyButton = false;
    
	// Use this for initialization
	void Awake () {
	}
	
    void Start() {
        string aniName = "ui_background_map_train";
        // Two-frame looping animation at 0.25 s per frame.
        mapTrain.GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.NGUI, aniName, 2, 0.25f, false);
        mapTrain.GetComponent<AnimationManager>().playAnimationLoop(aniName, false);
    }


	void OnEnable() {
        if(!GameData.getInstance().popupTypeList.Contains(GameData.POPUP_TYPE.MAP_SELECT)) {
            GameData.getInstance().popupTypeList.Add(GameData.POPUP_TYPE.MAP_SELECT);
        }
    }

    void OnDisable() {
        if(GameData.getInstance().popupTypeList.Contains(GameData.POPUP_TYPE.MAP_SELECT)) {
            GameData.getInstance().popupTypeList.Remove(GameData.POPUP_TYPE.MAP_SELECT);
        }
    }
    
    /// <summary>
    /// Reverts the background and rail preview to the saved selectedMap, shown as not locked, then
    /// returns to the main menu.
    /// </summary>
    public void closeMapSelect() {
        GameData.MAP_ID currentSelectedMap = GameData.getInstance().selectedMap;
        GameData.getInstance().getMainGame().updateBgTileList(currentSelectedMap, false);
        GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN_TRAIN).GetComponent<MainTrainManager>().updateRailList(currentSelectedMap, false);
        GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().activeMenu(GameData.MENU_TYPE.MAIN);
    }

    private void _updateMapSymbol() {
        // Symbol i is placed at x = -71 + 71*i, so i = 0, 1, 2 give -71, 0, 71. It stores
        // positionX = 71 - 71*i, the rail offset that brings that symbol to x = 0 (for example i =
        // 2 gives -71 + 71 = 0).
        if(_mapObjectList.Count == 0) {
            int index = 0;
            float symbolPos = 0;
            GameObject mapSymbol = null;
            foreach(KeyValuePair<string, GameData.MapInfo> item in GameData.getInstance().mapInfoDic) {
                bool isAdd = true;
                
                // The first symbol has no rail leading into it.
                if(index == 0) {
                    isAdd = false;
                }
                
                mapSymbol = Instantiate(mapSymbolPrefab) as GameObject;
                mapSymbol.transform.parent = mapRailPanel.transform;
                mapSymbol.transform.localScale = new Vector3(1f, 1f, 1f);              
                mapSymbol.transform.localPosition = new Vector3(-71f+index*71f, 0f, 0f);
                symbolPos = 71f-index*71f;
                mapSymbol.GetComponent<MapSymbolManager>().initMapSymbol(item.Value.mapID, symbolPos, isAdd);
                _mapObjectList.Add(mapSymbol);

                index++;
            }
            // Adds a trailing coming-soon placeholder one step after the last real map.
            mapSymbol = Instantiate(mapSymbolPrefab) as GameObject;
            mapSymbol.transform.parent = mapRailPanel.transform;
            mapSymbol.transform.localScale = new Vector3(1f, 1f, 1f);              
            mapSymbol.transform.localPosition = new Vector3(-71f+index*71f, 0f, 0f);
            symbolPos = 71f-index*71f;
            mapSymbol.GetComponent<MapSymbolManager>().initMapSymbol(GameData.MAP_ID.max, symbolPos, true);
            _mapObjectList.Add(mapSymbol);
        } else {
            
            // After the first build, calls only refresh the sprites.
            for(int i = 0 ; i < _mapObjectList.Count ; i++) {
                _mapObjectList[i].GetComponent<MapSymbolManager>().updateMapSymbol();
            }
        }
    }

    public void initMapSelectUI() {
        _updateMapSymbol();
        
        mapTotalBg.GetComponent<MapTotalManager>().initMapTotalManager(GameData.getInstance().selectedMap);
        _mapSequence = GameData.getInstance().mapInfoDic[GameData.getInstance().selectedMap.ToString()].sequence;
        
        _updateTopUI(GameData.getInstance().selectedMode);
        _selectMap((GameData.MAP_ID)getMapID(_mapSequence));
    }

    private void _updateTopUI(GameData.MODE_ID modeID) {

        // Stage mode shows bestStage plus one, so a stored 4 displays "5"; other modes show
        // bestScore.
        if(modeID == GameData.MODE_ID.STAGE) {
            bestText.spriteName = "ui_background_stage";
            bestLabel.text = (GameData.getInstance().playData.bestStage+1).ToString();  
        } else {
            bestText.spriteName = "ui_background_best";
            bestLabel.text = (GameData.getInstance().playData.bestScore).ToString();
        }
        totalLabel.text = GameData.getInstance().playData.totalScore.ToString();
    }

    /// <summary>
    /// A sequence with no map counts as inactive, so the arrow search keeps stepping past it.
    /// </summary>
    private bool _isActiveMap(int sequence) {
        GameData.MAP_ID? mapID = getMapID(sequence);

        if(mapID == null) {
            return false;
        }

        return GameData.getInstance().mapInfoDic[mapID.ToString()].isActive;
    }

    /// <summary>
    /// Linear search over map infos. Returns null when no map has that sequence.
    /// </summary>
    public GameData.MAP_ID? getMapID(int sequence) {
        foreach(KeyValuePair<string, GameData.MapInfo> item in GameData.getInstance().mapInfoDic) {
            if(item.Value.sequence == sequence) {
                return item.Value.mapID;
            }
        }
        return null;
    }
    
    /// <summary>
    /// Steps down, skipping inactive sequences. For example, from 1 it tries 0, then wraps to the
    /// numeric value of MAP_ID.max and walks down to the highest active sequence. At least one
    /// active map is needed for the loop to end.
    /// </summary>
    public void onLeftButton() {
        _mapSequence--;
        
        while(_isActiveMap(_mapSequence) == false) {
            _mapSequence--;
            
            if(_mapSequence < 1) {
                _mapSequence = System.Convert.ToInt32(GameData.MAP_ID.max);
            }
        }
        GameData.MAP_ID mapID = (GameData.MAP_ID)getMapID(_mapSequence);
        _selectMap(mapID);
        
    }

    /// <summary>
    /// Mirror of onLeftButton: steps up and wraps to 1 once past the numeric value of MAP_ID.max.
    /// </summary>
    public void onRightButton() {
        _mapSequence++;
        
        while(_isActiveMap(_mapSequence) == false) {
            _mapSequence++;
            
            if(_mapSequence > System.Convert.ToInt32(GameData.MAP_ID.max)) {
                _mapSequence = 1;
            }
        }
        GameData.MAP_ID mapID = (GameData.MAP_ID)getMapID(_mapSequence);
        _selectMap(mapID);
    }
    
    public void onSelectButton() {
        
        // When the map is not owned, only coin-mission maps react. With enough coins the
        // confirmation appears; otherwise the coin shop opens.
        if(!_isGetMap) {
            if(_isActiveBuy) {
                GameData.MAP_ID mapID = (GameData.MAP_ID)getMapID(_mapSequence);
                int price = GameData.getInstance().mapInfoDic[mapID.ToString()].price;
                
                if(GameData.getInstance().playData.coinCount >= price) {
                    buyButton.SetActive(true);
                    _isActiveBuyButton = true;
                } else {
                    GameData.getInstance().getMainGame().showCoinShop(null);
                }
            }
        } else {
            // Saves the map's enum name as the selected map, writes the save data and returns to
            // the main menu.
            GameData.getInstance().selectedMap = (GameData.MAP_ID)getMapID(_mapSequence);
            SaveData.getInstance().setData(SaveData.SAVE_DATA.SELECTED_MAP, GameData.getInstance().selectedMap.ToString());
            SaveData.getInstance().updateSaveData();
            GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().activeMenu(GameData.MENU_TYPE.MAIN);
        }
    }
    
    /// <summary>
    /// Returns null when no symbol has that id.
    /// </summary>
    private GameObject _getMapSymbolObject(GameData.MAP_ID mapID) {
        for(int i = 0 ; i < _mapObjectList.Count ; i++) {
            if(_mapObjectList[i].GetComponent<MapSymbolManager>().mapID == mapID) {
                return _mapObjectList[i];
            }
        }
        return null;
    }
    
    /// <summary>
    /// Tapping the confirmation background closes it.
    /// </summary>
    public void onBuyBgButton() {
        if(_isActiveBuyButton) {
            buyButton.SetActive(false);
            _isActiveBuyButton = false;
        }
    }
    
    /// <summary>
    /// Checks no coin balance itself; onSelectButton only shows the confirmation when coinCount
    /// covers the price. After unlocking, _selectMap redraws the screen in the owned state before
    /// saving.
    /// </summary>
    public void onBuyButton() {
        GameData.MAP_ID mapID = (GameData.MAP_ID)getMapID(_mapSequence);
        GameData.MapInfo mapInfo = GameData.getInstance().mapInfoDic[mapID.ToString()];

        GameData.getInstance().playData.coinCount -= mapInfo.price;
        GameData.getInstance().updateCoinCount(false);
        GameData.getInstance().unlockMap(mapID, true);

        _selectMap(mapID);
        SaveData.getInstance().updateSaveData();
    }

    /// <summary>
    /// Every overlay and the buy confirmation are hidden first, so each call starts from a clean
    /// screen.
    /// </summary>
    public void _selectMap(GameData.MAP_ID mapID) {
        mapIngBg.SetActive(false);
        mapCommingSoonBg.SetActive(false);
        mapLockBg.SetActive(false);
        mapUnlockBg.SetActive(false);

        GameData.MapInfo mapInfo = GameData.getInstance().mapInfoDic[mapID.ToString()];
        GameData.MapData mapData = GameData.getInstance().getMapData(mapID);

        GameObject mapSymbolObject = _getMapSymbolObject(mapID);
        
        buyButton.SetActive(false);
        
        _updateMapSymbol();
        mapTotalBg.GetComponent<MapTotalManager>().updateTotalManager(mapID);
        // Slides the rail by the symbol's stored offset so the selected symbol sits at x = 0.
        mapRailPanel.transform.localPosition = new Vector3(mapSymbolObject.GetComponent<MapSymbolManager>().positionX, 0f, 0f);
        
        selectButtonPanel.SetActive(false);
        
        // TOTAL missions count as complete when totalScore is at least maxExp, and COIN or ATTEND
        // missions when the map is owned. Other mission types never complete here.
        bool isMapConditionComplete = false;
        
        if(mapInfo.missionType == GameData.MAP_MISSION.TOTAL && GameData.getInstance().playData.totalScore >= mapInfo.maxExp) {
                isMapConditionComplete = true;
        } else if(mapInfo.missionType == GameData.MAP_MISSION.COIN || 
                    mapInfo.missionType == GameData.MAP_MISSION.ATTEND) {
            if(mapData.isGet) {
                isMapConditionComplete = true;
            }   
        }
        
        bool isActiveBG = false;
        // A complete map hides the progress panel, gets the select sprite and shows its icon.
        // _isActiveBuy keeps its previous value here, but onSelectButton ignores it once _isGetMap
        // is true.
        if(isMapConditionComplete) {
            _isGetMap = true;
            mapTotalBg.SetActive(false);
            selectButton.GetComponent<UISprite>().spriteName = "ui_button_select";
            mapIngIcon.spriteName = "ui_background_icon_" + mapID.ToString();
        } else {
            isActiveBG = true;
            _isGetMap = false;
            _isActiveBuy = false;
            // Coin maps show their price on the button. Other unfinished maps show the progress
            // panel, the unlock description and the disabled select sprite.
            if(mapInfo.missionType == GameData.MAP_MISSION.COIN) {
                _isActiveBuy = true;
                selectButton.GetComponent<UISprite>().spriteName = "ui_button_bg";
                selectButtonPanel.SetActive(true);
                selectButtonLabel.text = mapInfo.price.ToString();
            } else {
                mapTotalBg.SetActive(true);
                mapIngBg.SetActive(true);
                mapDescriptionLabel.text = LanguageManager.getInstance().getPossibleUnlockCoinDescription();
                selectButton.GetComponent<UISprite>().spriteName = "ui_button_select_off";
            }
        }
        
        mapNameLabel.text = mapInfo.getNameText();
        // isActiveBG is true only for maps not yet complete; it is passed with the map to the
        // background and rail previews.
        GameData.getInstance().getMainGame().updateBgTileList(mapID, isActiveBG);
        GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN_TRAIN).GetComponent<MainTrainManager>().updateRailList(mapID, isActiveBG);
    }
}
