/*
 * Drives the popup shown when a train, tail, map or stage mode unlocks, or when every stage is
 * cleared. initUnlockPopup resets the visuals and shows the matching preview and text from
 * GameData and LanguageManager. It also stores the unlock type, IDs and a close callback.
 * onSelectButton applies the unlocked item as the current selection, saves it through SaveData,
 * and closes. OnEnable adds UNLOCK_POPUP to GameData's popupTypeList and OnDisable removes it.
 * isCompleteOpen is false from each init until completeOpenPopup is called.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnlockPopupManager : MonoBehaviour
{
    public GameObject unlockBg;
    public UISprite title;
    public GameObject icon;
    public GameObject train;
    public GameObject tail;
    public GameObject map;
    public GameObject commingsoon;

    public GameObject effect;
    public GameObject selectButton;

    public UILabel nameLabel;
    public UILabel descriptionLabel;

    /// <summary>
    /// Set by each initUnlockPopup call and invoked on every onSelectClose.
    /// </summary>
    System.Action _onClosePopup;
    string _effectAniName = string.Empty;
    private GameData.UNLOCK_TYPE _unlockType;
    /// <summary>
    /// Set only for TRAIN unlocks and read only when _unlockType is TRAIN.
    /// </summary>
    private GameData.TRAIN_ID _trainID;
    /// <summary>
    /// Set only for MAP unlocks and read only when _unlockType is MAP.
    /// </summary>
    private GameData.MAP_ID _mapID;
    private bool _isCompleteOpen = false;

    public bool isCompleteOpen
    {
        get
        {
            return this._isCompleteOpen;
        }
    }
    // Use this for initialization
    void Awake()
    {
        _effectAniName = "ui_unlock_light";
        // Registered once in Awake because setAnimation appends frames. Four frames at 0.25s with
        // no start frame make a 1.0s cycle, which initUnlockPopup loops.
        this.effect.GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.NGUI, _effectAniName, 4, 0.25f, false);
    }

    void Start()
    {
    }

    void OnEnable()
    {
        // The Contains check keeps a single entry when the popup is enabled more than once.
        if (GameData.getInstance().popupTypeList.Contains(GameData.POPUP_TYPE.UNLOCK_POPUP) == false)
        {
            GameData.getInstance().popupTypeList.Add(GameData.POPUP_TYPE.UNLOCK_POPUP);
        }

        Debug.Log("UNLOCK POPUP ENABLE");
    }

    void OnDisable()
    {
        if (GameData.getInstance().popupTypeList.Contains(GameData.POPUP_TYPE.UNLOCK_POPUP) == true)
        {
            GameData.getInstance().popupTypeList.Remove(GameData.POPUP_TYPE.UNLOCK_POPUP);
        }
        Debug.Log("UNLOCK POPUP DISABLE");
    }

    public void completeOpenPopup()
    {
        _isCompleteOpen = true;
    }

    /// <summary>
    /// Only the ID that matches unlockType is needed: trainID for TRAIN, tailID for TAIL, mapID for
    /// MAP. Calling .Value on a null one throws InvalidOperationException. STAGE_MODE and
    /// STAGE_ALLCLEAR use no ID.
    /// </summary>
    public void initUnlockPopup(GameData.UNLOCK_TYPE unlockType, GameData.TRAIN_ID? trainID, GameData.TAIL_ID? tailID, GameData.MAP_ID? mapID, System.Action onClosePopup)
    {
        _isCompleteOpen = false;
        _unlockType = unlockType;

        // Restarts the open tween from zero scale so a reused popup grows in again.
        this.unlockBg.GetComponent<TweenScale>().enabled = true;
        this.unlockBg.GetComponent<TweenScale>().ResetToBeginning();
        this.unlockBg.transform.localScale = new Vector3(0, 0, 0);
        // Re-shown each time because the STAGE_MODE branch hides it.
        this.selectButton.SetActive(true);

        // All previews are hidden first so that only the current branch's preview stays visible on
        // a reused popup.
        this.icon.SetActive(false);
        this.train.SetActive(false);
        this.tail.SetActive(false);
        this.map.SetActive(false);
        this.commingsoon.SetActive(false);
        // Re-enabled because the STAGE_ALLCLEAR branch hides it.
        this.nameLabel.enabled = true;

        this.effect.GetComponent<AnimationManager>().playAnimationLoop(_effectAniName, false);
        _onClosePopup = onClosePopup;

        // Reset because STAGE_ALLCLEAR swaps in another title.
        this.title.spriteName = "ui_unlock_title";

        if (unlockType == GameData.UNLOCK_TYPE.TRAIN)
        {
            this.train.SetActive(true);
            _trainID = trainID.Value;
            string trainAni = "train_" + trainID.Value.ToString() + "_left";
            this.train.transform.localPosition = new Vector3(-5, 14, 0);
            this.train.GetComponent<tk2dSpriteAnimator>().Play(trainAni);
            string description = string.Empty;
            // The info dictionaries are keyed by the enum name as a string.
            GameData.TrainInfo trainInfo = GameData.getInstance().trainInfoDic[trainID.Value.ToString()];

            // The description template follows the train's missionType, with the condition value
            // inserted.
            if (trainInfo.missionType == GameData.CHARACTER_MISSION.BEST)
            {
                description = LanguageManager.getInstance().getMissionBest(trainInfo.condition);
            }
            else if (trainInfo.missionType == GameData.CHARACTER_MISSION.ATTEND)
            {
                description = LanguageManager.getInstance().getAttendReward(trainInfo.condition);
            }
            else if (trainInfo.missionType == GameData.CHARACTER_MISSION.STAGE_MODE)
            {
                description = LanguageManager.getInstance().getStageModeStar(trainInfo.condition);
            }
            // ToString on the nullable returns the same key as trainID.Value.ToString() when a
            // value is present.
            this.nameLabel.text = GameData.getInstance().trainInfoDic[trainID.ToString()].getNameText();
            this.descriptionLabel.text = description;

        }
        else if (unlockType == GameData.UNLOCK_TYPE.TAIL)
        {
            GameData.TailInfo tailinfo = GameData.getInstance().tailInfoDic[tailID.Value.ToString()];
            this.train.SetActive(true);
            string tailAni = "tail_" + tailID.Value.ToString() + "_left";
            string trainAni = "train_" + tailinfo.trainID.ToString() + "_left";
            this.tail.SetActive(true);
            // Moved right of the TRAIN position (12 rather than -5) to make room for the tail
            // shown beside it.
            this.train.transform.localPosition = new Vector3(12, 14, 0);
            // Tail and train are both driven by AnimationManager here: 4 frames at 0.15s, looping.
            // The TRAIN branch plays a tk2d clip instead.
            this.tail.GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.TK2D, tailAni, 4, 0.15f, false);
            this.tail.GetComponent<AnimationManager>().playAnimationLoop(tailAni, false);
            this.train.GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.TK2D, trainAni, 4, 0.15f, false);
            this.train.GetComponent<AnimationManager>().playAnimationLoop(trainAni, false);

            string description = string.Empty;
            // Names the tail's owning train and the level needed to unlock it.
            description = LanguageManager.getInstance().getTailUnlock(GameData.getInstance().trainInfoDic[tailinfo.trainID.ToString()].getNameText(), tailinfo.unlockLevel);
            this.nameLabel.text = GameData.getInstance().tailInfoDic[tailID.ToString()].getNameText(); ;
            this.descriptionLabel.text = description;
        }
        else if (unlockType == GameData.UNLOCK_TYPE.MAP)
        {
            this.map.SetActive(true);
            _mapID = mapID.Value;
            this.map.GetComponent<UISprite>().spriteName = "ui_background_map_" + mapID.Value.ToString();

            string description = string.Empty;
            GameData.MapInfo mapInfo = GameData.getInstance().mapInfoDic[mapID.Value.ToString()];
            if (mapInfo.missionType == GameData.MAP_MISSION.TOTAL)
            {
                // Both map mission types pass maxExp as the value shown in the text.
                description = LanguageManager.getInstance().getMissionMapTotal(mapID.Value, mapInfo.maxExp);
            }
            else if (mapInfo.missionType == GameData.MAP_MISSION.ATTEND)
            {
                description = LanguageManager.getInstance().getAttendReward(mapInfo.maxExp);
            }

            this.nameLabel.text = GameData.getInstance().mapInfoDic[mapID.ToString()].getNameText();
            this.descriptionLabel.text = description;
        }
        else if (unlockType == GameData.UNLOCK_TYPE.STAGE_MODE)
        {
            this.icon.SetActive(true);
            this.nameLabel.text = LanguageManager.getInstance().getStageMode();
            // Reuses the best-score mission text with GameData's stage-mode unlock threshold. The
            // select button is hidden, so this popup can only be closed.
            this.descriptionLabel.text = LanguageManager.getInstance().getMissionBest(GameData.getInstance().UNLOCK_STAGE_MODE);
            this.selectButton.SetActive(false);
        }
        else if (unlockType == GameData.UNLOCK_TYPE.STAGE_ALLCLEAR)
        {
            // Shows the all-clear title and the coming-soon art without a name label.
            this.title.spriteName = "ui_unlock_stageallclear";
            this.commingsoon.SetActive(true);
            this.nameLabel.enabled = false;
            this.descriptionLabel.text = LanguageManager.getInstance().getStageAllClear();
        }
    }

    /// <summary>
    /// TAIL and STAGE_ALLCLEAR have no selection branch here; they only close.
    /// </summary>
    public void onSelectButton()
    {
        if (_unlockType == GameData.UNLOCK_TYPE.TRAIN)
        {
            GameData.getInstance().selectedTrain = _trainID;

            // Chooses the tail with sequence 1 for the new train as its selected tail. If several
            // tails match, each runs the body and the last one iterated stays selected.
            foreach (KeyValuePair<string, GameData.TailInfo> tailInfoIter in GameData.getInstance().tailInfoDic)
            {
                if (tailInfoIter.Value.trainID == _trainID && tailInfoIter.Value.sequence == 1)
                {
                    GameData.getInstance().selectedTail = tailInfoIter.Value.tailID;
                    SaveData.getInstance().setData(SaveData.SAVE_DATA.SELECTED_TAIL, GameData.getInstance().selectedTail.ToString());
                    GameData.getInstance().updateTrainData(_trainID, null, null, false, 0, null, true);
                }
            }

            // Refreshes the main train display so it shows the new selection.
            GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN_TRAIN).GetComponent<MainTrainManager>().startAnimation();
            SaveData.getInstance().setData(SaveData.SAVE_DATA.SELECTED_TRAIN, GameData.getInstance().selectedTrain.ToString());
            SaveData.getInstance().updateSaveData();
        }
        else if (_unlockType == GameData.UNLOCK_TYPE.MAP)
        {
            GameData.getInstance().selectedMap = _mapID;
            // Rebuilds the main screen's rail list for the new map.
            GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN_TRAIN).GetComponent<MainTrainManager>().updateRailList(GameData.getInstance().selectedMap, false);
            SaveData.getInstance().setData(SaveData.SAVE_DATA.SELECTED_MAP, GameData.getInstance().selectedMap.ToString());
            SaveData.getInstance().updateSaveData();
        }
        else if (_unlockType == GameData.UNLOCK_TYPE.STAGE_MODE)
        {
            GameData.getInstance().selectedMode = GameData.MODE_ID.STAGE;
            SaveData.getInstance().setData(SaveData.SAVE_DATA.SELECTED_MODE, GameData.getInstance().selectedMode.ToString());
            SaveData.getInstance().updateSaveData();
        }

        // Closing after the selection is saved means the close callback sees the new values.
        this.onSelectClose();
    }

    /// <summary>
    /// SetActive(false) runs OnDisable at once, so UNLOCK_POPUP is already gone from popupTypeList
    /// when the callback runs.
    /// </summary>
    public void onSelectClose()
    {
        this.effect.GetComponent<AnimationManager>().stopAnimation();
        gameObject.SetActive(false);
        if (_onClosePopup != null)
        {
            _onClosePopup();
        }
        if (_unlockType == GameData.UNLOCK_TYPE.STAGE_ALLCLEAR)
        {
            // After all stages are cleared, the mode goes back to NORMAL, is saved, and the main
            // UI returns to the main menu. This happens after the close callback.
            GameData.getInstance().selectedMode = GameData.MODE_ID.NORMAL;
            SaveData.getInstance().setData(SaveData.SAVE_DATA.SELECTED_MODE, GameData.getInstance().selectedMode.ToString());
            SaveData.getInstance().updateSaveData();
            GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().activeMenu(GameData.MENU_TYPE.MAIN);
        }
    }
}
