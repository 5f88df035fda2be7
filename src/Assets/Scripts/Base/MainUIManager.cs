/*
 * Controls the main screen's menus and buttons, with GameData as the shared state. activeMenu is
 * the hub: it hides every sub-panel, records the menu type, then shows what the chosen menu needs.
 * The main, character, mode and map menus first run _initGameUI, which clears the running game
 * scene, swaps a bonus map back to the earlier map, and restarts the train display. The class also
 * counts daily access for achievements and analytics, flashes the coin label for half a second
 * through a guarded coroutine, and routes buttons to panels owned by the main game object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class MainUIManager : MonoBehaviour {
    [System.Serializable]
    public class BottomMenuInfo {
        public GameObject button;
        public GameObject on;
    }

    public GameObject attendPopupPrefab;
    public GameObject mainTitle;
    public GameObject mainTrainPanel;
    public GameObject characterSelectUI;
    public GameObject mapSelectUI;
    public GameObject modeSelectUI;
    public GameObject collectionUI;
    public GameObject pvpUI;
    public GameObject pvpSelectUI;
    public GameObject pvpResultUI;
    public GameObject bottomUI;
    public GameObject mainCoinBg;
    public GameObject mainGemBg;
    public UILabel mainCoinLabel;
    public UILabel mainGemLabel;
    public GameObject mainMissionNew;
    public GameObject mainModeNew;
    public GameObject mainCharacterNew;
    public GameObject mainMapNew;
    public GameObject modeFlag;
    public UISprite modeText;
    public GameObject trainEmoticon;
    public GameObject pvpButton;
    public GameObject shopButtonIOS;
    public GameObject promotionIOS;

    bool _isUpdateGameCamera;
    float _nowGameCameraUpdateTime;
    /// <summary>
    /// Guards runNeedCoinAction so that only one flash coroutine runs at a time; _initMainCoinLabel
    /// clears it.
    /// </summary>
    bool _isNeedCoinAction = false;

    void Start () {
        GameData.getInstance().getMainGame().initGPGSLogin();

        // The iOS promotion and shop button stay hidden and the pvp button is shown. The banner
        // refresh clock starts when the scene starts.
        promotionIOS.SetActive(false);
        pvpButton.SetActive(true);
        shopButtonIOS.SetActive(false);
        GameData.getInstance().bannerRefreshTime = Time.time;
    }

    public void showPromotionIcon () {
        Debug.Log("SHOW PROMOTION ICON");
    }

    public void closePromotionIcon () {
    }

    /// <summary>
    /// Login callback: only a successful login marks the GPGS session and grants the first
    /// achievement.
    /// </summary>
    static void ProcessAuthentication (bool isSuccess) {
        if (isSuccess) {
            GPGSManager.getInstance().isLoginGPGS = true;
            AchievementManager.getInstance().setAchievement(GameData.ACHIEVEMENT_TYPE.ACHIEVEMENT_1);
        }
    }

    void Update () {
        
    }

    public void showAttendPopup () {
        int nowDay = GameData.getInstance().getNowDay();
        
        // Access days are counted once per getNowDay value, not as a streak: any day that differs
        // from the last counted one adds 1. Example: accessDate 6 on a new day becomes 7 and
        // grants ACHIEVEMENT_19. Because the checks use >=, the achievement calls repeat on every
        // later new day once the count is reached.
        if (nowDay != GameData.getInstance().playData.accessUpdateDate) {
            GameData.getInstance().playData.accessDate = GameData.getInstance().playData.accessDate + 1;
            GameData.getInstance().playData.accessUpdateDate = nowDay;

            if (GameData.getInstance().playData.accessDate >= 7) {
                AchievementManager.getInstance().setAchievement(GameData.ACHIEVEMENT_TYPE.ACHIEVEMENT_19);
            }
            if (GameData.getInstance().playData.accessDate >= 16) {
                AchievementManager.getInstance().setAchievement(GameData.ACHIEVEMENT_TYPE.ACHIEVEMENT_20);
            }

            // Three analytics events carry the access count, total score text, train count and
            // best stage.
            AnalyticsManager.getInstance().sendGoogleAnalytics(AnalyticsManager.ANALYTICS_CATEGORY.attendance_total, GameData.getInstance().playData.accessDate.ToString(), GameData.getInstance().getTotalScoreText(GameData.getInstance().playData.totalScore));
            AnalyticsManager.getInstance().sendGoogleAnalytics(AnalyticsManager.ANALYTICS_CATEGORY.attendance_train, GameData.getInstance().playData.accessDate.ToString(), GameData.getInstance().getAmountTrain().ToString());
            AnalyticsManager.getInstance().sendGoogleAnalytics(AnalyticsManager.ANALYTICS_CATEGORY.stage, AnalyticsManager.ANALYTICS_ACTION.level, GameData.getInstance().playData.bestStage.ToString());

            SaveData.getInstance().setData(SaveData.SAVE_DATA.ACCESS_DATE, GameData.getInstance().playData.accessDate.ToString());
            SaveData.getInstance().setData(SaveData.SAVE_DATA.ACCESS_UPDATE_DATE, GameData.getInstance().playData.accessUpdateDate.ToString());
            // Both values are staged before a single updateSaveData call.
            SaveData.getInstance().updateSaveData();
        }

        // The popup check uses attendDate, a field separate from accessUpdateDate. The popup can
        // therefore appear even when the access count was already updated today.
        if (nowDay != GameData.getInstance().playData.attendDate) {
            GameObject attendPopup = Instantiate(attendPopupPrefab) as GameObject;
            attendPopup.transform.parent = transform;
            attendPopup.transform.localScale = new Vector3(1f, 1f, 1f);
            attendPopup.transform.localPosition = new Vector3(0f, -50f, 0f);
            attendPopup.GetComponent<AttendPopupManager>().updateAttendPopup();
        }
    }

    public void onSelectStartButton () {
        // Stage mode goes through the stage popup first; other modes start the game directly.
        if (GameData.getInstance().selectedMode == GameData.MODE_ID.STAGE) {
            GameData.getInstance().getMainGame().showStageModePopup();
        } else {
            activeMenu(GameData.MENU_TYPE.GAME);
        }
    }

    public void updateMainUI () {
        activeMenu(GameData.MENU_TYPE.MAIN);       
    }

    public void updateCoinCount () {
        // The labels show the raw counts from playData.
        mainCoinLabel.text = GameData.getInstance().playData.coinCount.ToString();
    }

    public void updateGemCount () {
        mainGemLabel.text = GameData.getInstance().playData.gemCount.ToString();
    }

    public void onSelectShareButton () {
        
    }

    public void onSelectMysteryBoxButton () {
        
    }

    public void onSelectSettingButton () {
        GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.SETTING).SetActive(true);
        GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.SETTING).GetComponent<SettingManager>().initSettingPopup();
    }

    void _completeShowEmoticon () {
        Debug.Log("COMPLETE EMOTICON ANIMATION");
    }

    void _initMenu () {
        mainTitle.SetActive(false);
        bottomUI.SetActive(false);
        characterSelectUI.SetActive(false);
        modeSelectUI.SetActive(false);
        mapSelectUI.SetActive(false);
        pvpUI.SetActive(false);
        pvpResultUI.SetActive(false);
    }

    void _hideGameUI () {
        GameData.getInstance().getMainGame().removeGameObject();
        // Redraws the background tiles for the current selectedMap, which may still be the bonus
        // map at this point.
        GameData.getInstance().getMainGame().updateBgTileList(GameData.getInstance().selectedMap);
        GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).SetActive(true);
        GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.GAME_TOP).SetActive(false);
        GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.RESULT).SetActive(false);
    }

    void _initGameUI () {
        GameData.getInstance().getMainGame().playBGM();

        // The order matters. _hideGameUI draws tiles with the current map, then _initBonusStage
        // swaps a bonus map for beforeSelectedMap and redraws. This way the train and rails below
        // use the restored map.
        _hideGameUI();
        _initBonusStage();        

        if (GameData.getInstance().onOffDic[GameData.ONOFF_ID.IS_NEW_MODE]) {
            mainModeNew.SetActive(true);     
        } else {
            mainModeNew.SetActive(false);      
        }

        _isUpdateGameCamera = false;

        mainTrainPanel.GetComponent<MainTrainManager>().startAnimation();
        mainTrainPanel.GetComponent<MainTrainManager>().updateRailList(GameData.getInstance().selectedMap);

        // Marks the game as not running; only the GAME branch of activeMenu sets it to true.
        GameData.getInstance().isStartGame = false;
    }

    void _updateModeFlag () {        
        modeFlag.SetActive(false);
        if (GameData.getInstance().selectedMode == GameData.MODE_ID.STAGE) {
            modeFlag.SetActive(true);
        }
    }

    public void activeMenu (GameData.MENU_TYPE menu) {
        // Every menu starts with all sub-panels hidden, so COLLECTION and MISSION leave them all
        // hidden.
        _initMenu();
        GameData.getInstance().menuType = menu;
        bool isMain = false;

        switch (menu) {
            case GameData.MENU_TYPE.GAME:
                GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).SetActive(false);
                GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.RESULT).SetActive(false);
                GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.GAME_TOP).SetActive(true);

                // Leaves the bonus map before startGame so the run uses the map chosen before it.
                if (GameData.getInstance().selectedMap == GameData.MAP_ID.bonus) {
                    GameData.getInstance().selectedMap = GameData.getInstance().beforeSelectedMap;
                }

                GameData.getInstance().getMainGame().startGame();
                GameData.getInstance().isStartGame = true;
                break;
            case GameData.MENU_TYPE.RESULT:
                GameData.getInstance().getMainGame().showResultPopup();
                break;
            case GameData.MENU_TYPE.MAIN:
                _initGameUI();
                _initMainCoinLabel();

                // Realtime mode is not kept on the main screen; the mode selected before it is
                // restored.
                if (GameData.getInstance().selectedMode == GameData.MODE_ID.REALTIME) {
                    GameData.getInstance().selectedMode = GameData.getInstance().previousSelectMode;
                }

                _updateModeFlag();
                updateCoinCount();

                mainTitle.SetActive(true);
                bottomUI.SetActive(true);
                
                // The hero is reset to the origin, and the game camera is stopped and reset for
                // the menu view.
                GameData.getInstance().getMainGame().setHeroPosition(0f, 0f);
                GameData.getInstance().getMainGame().setGameCameraMove(false);
                GameData.getInstance().getMainGame().initGameCamera();

                isMain = true;             
                break;
            case GameData.MENU_TYPE.CHARACTER:
                _initGameUI();
                characterSelectUI.SetActive(true);                
                characterSelectUI.GetComponent<CharacterSelectManager>().initCharacterSelectUI();
                break;
            case GameData.MENU_TYPE.MODE:
                _initGameUI();

                // Opening the mode menu clears the new-mode flag through updateOnOff.
                if (GameData.getInstance().onOffDic[GameData.ONOFF_ID.IS_NEW_MODE]) {
                    GameData.getInstance().updateOnOff(GameData.ONOFF_ID.IS_NEW_MODE, false, true);
                }

                modeSelectUI.SetActive(true);
                modeSelectUI.GetComponent<ModeSelectManager>().initModeSelectUI();
                break;
            case GameData.MENU_TYPE.COLLECTION:
                break;
            case GameData.MENU_TYPE.MAP:
                _initGameUI();
                mapSelectUI.SetActive(true);                
                mapSelectUI.GetComponent<MapSelectManager>().initMapSelectUI();
                break;
            case GameData.MENU_TYPE.MISSION:
                
                break;
        }

        // The coin panel sits at y -40 on the main menu and moves to y 250 for every other menu.
        if (isMain) {
            mainCoinBg.transform.localPosition = new Vector3(220f, -40f, 0f);
        } else {
            mainCoinBg.transform.localPosition = new Vector3(220f, 250f, 0f);
        }
    }

    void _initBonusStage () {
        // Has no effect unless the bonus map is selected. In that case the earlier map is
        // restored, the bonus panel is hidden, and tiles and rails are redrawn for that map.
        if (GameData.getInstance().selectedMap == GameData.MAP_ID.bonus) {            
            GameData.getInstance().selectedMap = GameData.getInstance().beforeSelectedMap;
            GameData.getInstance().getMainGame().hideBonusPanel();
            GameData.getInstance().getMainGame().updateBgTileList(GameData.getInstance().selectedMap);
            GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN_TRAIN).GetComponent<MainTrainManager>().updateRailList(GameData.getInstance().selectedMap);
        }
    }

    public void onSelectMapButton () {
        activeMenu(GameData.MENU_TYPE.MAP);
    }

    public void onSelectCharacterButton () {
        activeMenu(GameData.MENU_TYPE.CHARACTER);
    }

    public void onSelectModeButton () {
        activeMenu(GameData.MENU_TYPE.MODE);
    }

    public void onSelectMissionButton () {
        GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MISSION).SetActive(true);
        GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MISSION).GetComponent<MissionManager>().initMission();
    }

    public void showCollection () {
        collectionUI.SetActive(true);
        collectionUI.GetComponent<CollectionManager>().initCollection();
    }

    public void runNeedCoinAction () {
        // Repeated calls while a flash is running are ignored.
        if (_isNeedCoinAction) {
            return;
        }
        _isNeedCoinAction = true;
        StartCoroutine(needCoinAction());
    }

    void _initMainCoinLabel () {
        // Restores the label to white and stops the tween. Entering the main menu also calls this,
        // which clears the guard flag.
        mainCoinLabel.color = Color.white;
        mainCoinLabel.GetComponent<TweenColor>().enabled = false;
        _isNeedCoinAction = false;
    }

    IEnumerator needCoinAction () {
        float nowTime = 0f;
        mainCoinLabel.GetComponent<TweenColor>().enabled = true;

        // Loops until 0.5 seconds of frame time have added up, then resets the label and ends.
        while (true) {
            if (nowTime >= 0.5f) {
                _initMainCoinLabel();
                break;
            }
            nowTime += Time.deltaTime;            
            yield return new WaitForFixedUpdate();
        }
    }

    public void onSelectRankingButton () {
        AchievementManager.getInstance().showLeaderboard();
    }

    public void onSelectAchievementButton () {
        Social.ShowAchievementsUI();
    }

    public void onSelectPvpButton () {
        // Without network access the button does nothing. Otherwise a logged-in player sees the
        // pvp select popup and anyone else gets a login attempt.
        if (Application.internetReachability == NetworkReachability.NotReachable) {
            return;
        }

        if (GPGSManager.getInstance().isLoginGPGS) {
            pvpSelectUI.SetActive(true);
            pvpSelectUI.GetComponent<PvpSelectPopupManager>().initPvpSelectPopup();
        } else {
            GameData.getInstance().getMainGame().tryGPGSLogin();
        }
    }

    public void onSelectShopButton () {
        // Opens the coin shop with a null argument, the same way onSelectCoinShop does.
        GameData.getInstance().getMainGame().showCoinShop(null);
    }

    public void onSelectShopButtonOff () {
    }

    public void onSelectCollectionButton () {
    }

    public void onSelectCoinShop () {
        GameData.getInstance().getMainGame().showCoinShop(null);
    }

    public void onSelectGemShop () {
        GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.GEM_SHOP).SetActive(true);
    }
}
