/*
 * Shows a board of sixteen daily attendance rewards, lets the player claim today's slot, grants
 * that reward and saves progress. updateAttendPopup reads playData.attendCount, moves on to the
 * next reward set when a set is full, builds a cell for each gold slot and marks today's slot.
 * onGetButtonTouch plays a check animation, and its completion callback grants the reward and then
 * increments and saves the count. The _attendCount field carries today's cell-list index from the
 * build step to the callback, so updateAttendPopup must run before the get button is tapped.
 */
using System.Collections.Generic;
using UnityEngine;

public class AttendPopupManager : MonoBehaviour {

    [System.Serializable]
    public class AttendInfo
    {
        public GameObject item;
        public UILabel count;
        public GameObject dayText;
        public GameObject on;
        public GameObject today;
    }

    public GameObject attendPopup;
    public GameObject cellPrefab;
    public UISprite mapIcon;
    public GameObject mapCheck;
    public UILabel mapNameLabel;
    public GameObject mapOn;
    public GameObject mapOff;
    public UISprite trainIcon;
    public GameObject trainCheck;
    public UILabel trainNameLabel;
    public GameObject trainOn;
    public GameObject trainOff;
    public GameObject getButton;
    public GameObject okButton;
    public GameObject attendCheckAnimation;

    /// <summary>
    /// After updateAttendPopup this holds an index into _attendCellList, not the raw attend count;
    /// from day 7 on it is one less because the map slot has no cell.
    /// </summary>
    private int _attendCount;
    /// <summary>
    /// Guards onGetButtonTouch so repeated taps start only one check animation and grant only one
    /// reward.
    /// </summary>
    private bool _isPlayGetAnimation;
    private bool _isActiveOkButton;

    public enum AttendRewardType
    {
        GOLD,
        GEM,
        DASH_TICKET,
        MAP,
        TRAIN,
    }

    public class AttendRewardInfo
    {
        public AttendPopupManager.AttendRewardType type;
        public int count;

        public AttendRewardInfo(AttendPopupManager.AttendRewardType _type, int _count)
        {
            this.type = _type;
            this.count = _count;
        }
    }

    /// <summary>
    /// One entry per attendance day, indexed by playData.attendCount; its 16 entries match
    /// MAX_ATTEND_DATE.
    /// </summary>
    private List<AttendRewardInfo> rewardList = new List<AttendRewardInfo>();
    /// <summary>
    /// Holds only the instantiated gold cells, in reward order with the map slot skipped, so reward
    /// index i maps to list index i below 6 and i-1 above 6.
    /// </summary>
    private List<GameObject> _attendCellList = new List<GameObject>();
    private readonly int MAX_ATTEND_DATE = 16;

    void Awake()
    {
        // Index 6 is the map reward and index 15 the train reward; updateAttendPopup and
        // _completeCheckAnimation rely on these positions.
        this.rewardList.Add(new AttendRewardInfo(AttendRewardType.GOLD, 200));
        this.rewardList.Add(new AttendRewardInfo(AttendRewardType.GOLD, 200));
        this.rewardList.Add(new AttendRewardInfo(AttendRewardType.GOLD, 200));
        this.rewardList.Add(new AttendRewardInfo(AttendRewardType.GOLD, 200));
        this.rewardList.Add(new AttendRewardInfo(AttendRewardType.GOLD, 200));
        this.rewardList.Add(new AttendRewardInfo(AttendRewardType.GOLD, 200));
        this.rewardList.Add(new AttendRewardInfo(AttendRewardType.MAP, 1));
        this.rewardList.Add(new AttendRewardInfo(AttendRewardType.GOLD, 200));
        this.rewardList.Add(new AttendRewardInfo(AttendRewardType.GOLD, 200));
        this.rewardList.Add(new AttendRewardInfo(AttendRewardType.GOLD, 200));
        this.rewardList.Add(new AttendRewardInfo(AttendRewardType.GOLD, 200));
        this.rewardList.Add(new AttendRewardInfo(AttendRewardType.GOLD, 200));
        this.rewardList.Add(new AttendRewardInfo(AttendRewardType.GOLD, 200));
        this.rewardList.Add(new AttendRewardInfo(AttendRewardType.GOLD, 200));
        this.rewardList.Add(new AttendRewardInfo(AttendRewardType.GOLD, 200));
        this.rewardList.Add(new AttendRewardInfo(AttendRewardType.TRAIN, 1));
    }

    // Use this for initialization
    void Start ()
    {
		
	}

    void OnEnable()
    {
        // The Contains check keeps the shared popup list from getting a duplicate REWARD_POPUP
        // entry when the popup is enabled more than once.
        if (!GameData.getInstance().popupTypeList.Contains(GameData.POPUP_TYPE.REWARD_POPUP))
        {
            GameData.getInstance().popupTypeList.Add(GameData.POPUP_TYPE.REWARD_POPUP);
        }
        Debug.Log("ATTEND POPUP ENABLE");
    }

    void OnDisable()
    {
        // This also runs when onSelectClosePopup destroys the object, so the entry is removed
        // whichever way the popup goes away.
        if (GameData.getInstance().popupTypeList.Contains(GameData.POPUP_TYPE.REWARD_POPUP))
        {
            GameData.getInstance().popupTypeList.Remove(GameData.POPUP_TYPE.REWARD_POPUP);
        }
        Debug.Log("ATTEND POPUP DISABLE");
    }

    /// <summary>
    /// The map and train ids depend on attendSetCount, and their enum names key both the info
    /// dictionaries and the sprite names; in set 1 the map icon becomes "ui_main_attendance_swamp".
    /// </summary>
    private void _setMaxRewardSprite()
    {
        string mapNameText = string.Empty;
        string trainNameText = string.Empty;
        var trainID = this._getTrainAttandReward();
        var mapID = this._getMapAttendReward();

        mapNameText = GameData.getInstance().mapInfoDic[mapID.ToString()].getNameText();
        trainNameText = GameData.getInstance().trainInfoDic[trainID.ToString()].getNameText();

        this.mapIcon.spriteName = "ui_main_attendance_" + mapID.ToString();
        this.trainIcon.spriteName = "ui_main_attendance_" + trainID.ToString();

        this.mapNameLabel.text = mapNameText;
        this.trainNameLabel.text = trainNameText;
    }

    /// <summary>
    /// Returns false when the set still has unclaimed days, or after rolling over to a new set by
    /// resetting the count to 0 and saving. Returns true only when the last set is finished, after
    /// closing the popup.
    /// </summary>
    private bool _checkAllClearAttend()
    {
        if (GameData.getInstance().playData.attendCount >= this.MAX_ATTEND_DATE)
        {
            // With MAX_ATTEND_SET of 3, sets 0 and 1 roll over, and a finished set 2 closes the
            // popup.
            if (GameData.getInstance().playData.attendSetCount < GameData.getInstance().MAX_ATTEND_SET - 1)
            {
                GameData.getInstance().playData.attendSetCount++;
                GameData.getInstance().playData.attendCount = 0;
                SaveData.getInstance().setData(SaveData.SAVE_DATA.ATTEND_SET_COUNT, GameData.getInstance().playData.attendSetCount.ToString() );
                SaveData.getInstance().setData(SaveData.SAVE_DATA.ATTEND_COUNT, GameData.getInstance().playData.attendCount.ToString() );
                SaveData.getInstance().updateSaveData();
            }
            else
            {
                this.onSelectClosePopup();
                return true;
            }
        }
        return false;
    }

    public void updateAttendPopup()
    {
        // Starts from a clean state: the get button is shown, the OK button is hidden, and every
        // map and train marker is off until the loop sets them.
        this.gameObject.SetActive(true);
        this.getButton.SetActive(true);
        this.okButton.SetActive(false);

        this.mapOn.SetActive(false);
        this.mapOff.SetActive(false);
        this.mapCheck.SetActive(false);

        this.trainOn.SetActive(false);
        this.trainOff.SetActive(false);
        this.trainCheck.SetActive(false);

        if (this._checkAllClearAttend())
        {
            this._setMaxRewardSprite();
            return ;
        }

        int gridIndex = 0;
        this._attendCount = GameData.getInstance().playData.attendCount;
        // Runs over reward indices 0 to 14, so the train slot at index 15 gets no cell here; its
        // pending state is set after the loop.
        for (int i = 0; i < this.rewardList.Count-1; i++)
        {
            bool isCheck = false;
            if ( i < this._attendCount)
            {
                isCheck = true;
            }

            //マップの場合は２マス必要
            if (i == 6)
            {
                if (isCheck)
                {
                    this.mapOn.SetActive(true);
                }
                // The map slot fills two grid positions, so the next gold cell is placed two steps
                // further on.
                gridIndex += 2;
            }
            else if (i == this.MAX_ATTEND_DATE-1 )
            {
                if (isCheck)
                {
                    this.trainOn.SetActive(true);
                }
            }
            else
            {
                //プレハブ化で生成
                GameObject cell = GameObject.Instantiate(this.cellPrefab) as GameObject;
                cell.transform.parent = this.attendPopup.transform;
                cell.transform.localScale = new Vector3(1f,1f,1f);
                // Lays cells out four per row, 32 units apart across and 38 units apart down.
                // Reward 7 has gridIndex 8, which gives column 0 and row 2, so it sits at (-58,
                // -5).
                cell.transform.localPosition = new Vector3(-58f + (gridIndex%4 * 32f), (71f - gridIndex/4 * 38f) ,0f);
                cell.GetComponent<AttendCellManager>().updateAttendCell(this.rewardList[i].type, i, isCheck, this.rewardList[i].count);
                this._attendCellList.Add(cell);
                gridIndex++;
            }
        }

        Debug.Log("ATTEND COUNT = " + this._attendCount);
        // The check animation stays hidden until the get button is tapped; here it is only moved
        // over today's slot.
        this.attendCheckAnimation.SetActive(false);

        if (this._attendCount == 6)
        {
            this.mapOff.SetActive(true);
            this.attendCheckAnimation.transform.localPosition = new Vector3(32f, 28f, 0f);
        }
        else if (this._attendCount == this.MAX_ATTEND_DATE-1)
        {
            this.trainOff.SetActive(true);
            this.attendCheckAnimation.transform.localPosition = new Vector3(-20f, -90f, 0f);
        }
        else
        {
            // Converts the reward index into a cell-list index for the gold slots after the map.
            // An attend count of 9 selects list index 8, which is the cell for reward 9.
            if (this._attendCount >= 6)
            {
                this._attendCount--;
            }
            this.attendCheckAnimation.transform.localPosition = this._attendCellList[this._attendCount].transform.localPosition + new Vector3(10f, -5f, 0f);
            // Lights today's cell as claimable; _completeCheckAnimation later swaps it to its
            // claimed look using the same index.
            this._attendCellList[this._attendCount].GetComponent<AttendCellManager>().on.SetActive(true);
        }

        this._setMaxRewardSprite();
    }

    public void onOkButtonTouch()
    {
        this.onSelectClosePopup();
    }

    public void onGetButtonTouch()
    {
        if (this._isPlayGetAnimation)
        {
            return;
        }
        this._isPlayGetAnimation = true;

        // Sound
        GameData.getInstance().getMainGame().playBuySound();

        this.attendCheckAnimation.SetActive(true);
        // Assigning the delegate replaces any earlier completion handler, so the reward is granted
        // once per animation run.
        this.attendCheckAnimation.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = this._completeCheckAnimation;
        this.attendCheckAnimation.GetComponent<tk2dSpriteAnimator>().Play("attend_check");
    }
    
    /// <summary>
    /// Set 1 gives the swamp map; every other set gives the snack map. The train choice below
    /// follows the same rule.
    /// </summary>
    private GameData.MAP_ID _getMapAttendReward()
    {
        if ( GameData.getInstance().playData.attendSetCount == 1)
        {
            return GameData.MAP_ID.swamp;
        }
        return GameData.MAP_ID.snack;
    }

    private GameData.TRAIN_ID _getTrainAttandReward()
    {
        if (GameData.getInstance().playData.attendSetCount == 1)
        {
            return GameData.TRAIN_ID.crocodile;
        }
        return GameData.TRAIN_ID.cupcake;
    }


    private void _completeCheckAnimation(tk2dSpriteAnimator anim, tk2dSpriteAnimationClip clip)
    {
        this.attendCheckAnimation.SetActive(false);

        // The cell index comes from the field set by updateAttendPopup, while the branch choice
        // and the reward lookup use the raw playData.attendCount.
        int cellIndex = this._attendCount;
        if (GameData.getInstance().playData.attendCount == 6 )
        {
            this.mapOff.SetActive(false);
            this.mapOn.SetActive(true);
            this.mapCheck.SetActive(true);
        }
        else if (GameData.getInstance().playData.attendCount == this.MAX_ATTEND_DATE-1)
        {
            this.trainOff.SetActive(false);
            this.trainOn.SetActive(true);
            this.trainCheck.SetActive(true);
        }
        else
        {
            this._attendCellList[cellIndex].GetComponent<AttendCellManager>().on.SetActive(false);
            this._attendCellList[cellIndex].GetComponent<AttendCellManager>().off.SetActive(true);
            this._attendCellList[cellIndex].GetComponent<AttendCellManager>().check.SetActive(true);
        }

        this.getButton.SetActive(false);
        this.okButton.SetActive(true);

        int day = GameData.getInstance().getNowDay();
        GameData.getInstance().playData.attendDate = day;

        // The reward is read before attendCount is incremented below, so the slot that was just
        // checked is the one paid out.
        AttendPopupManager.AttendRewardInfo rewardInfo = this.rewardList[GameData.getInstance().playData.attendCount];

        AttendRewardType type = rewardInfo.type;
        if (type == AttendRewardType.GOLD)
        {
            // Coins are added to playData first, and then the shared count and the main UI label
            // are refreshed to show the new total.
            GameData.getInstance().playData.coinCount += rewardInfo.count;
            GameData.getInstance().updateCoinCount(false);
            GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().updateCoinCount();
        }
        else if (type == AttendRewardType.GEM)
        {
            GameData.getInstance().playData.gemCount += rewardInfo.count;
            GameData.getInstance().updateGemCount(false);
            GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().updateGemCount();
        }
        else if (type == AttendRewardType.DASH_TICKET)
        {
            // The dash ticket is written to the save data here; the write at the end flushes it
            // together with the attendance fields.
            GameData.getInstance().playData.dashTicket += rewardInfo.count;
            SaveData.getInstance().setData(SaveData.SAVE_DATA.DASH_TICKET , GameData.getInstance().playData.dashTicket.ToString());
        }
        else if (type == AttendRewardType.MAP)
        {
            var mapID = _getMapAttendReward();
            // The map chosen by the current set is unlocked, and then an unlock popup shows it
            // with a close callback that does nothing.
            GameData.getInstance().unlockMap(mapID, true);
            GameData.getInstance().getMainGame().showUnlockPopup(GameData.UNLOCK_TYPE.MAP, null, null, mapID, this._onCloseUnlockPopup);
        }
        else if (type == AttendRewardType.TRAIN)
        {
            var trainID = _getTrainAttandReward();
            GameData.getInstance().unlockTrain(trainID, true);
            GameData.getInstance().getMainGame().showUnlockPopup(GameData.UNLOCK_TYPE.TRAIN, trainID, null, null, this._onCloseUnlockPopup);
        }

        this._isActiveOkButton = true;
        // Moves on to the next day; once this reaches 16, the next updateAttendPopup rolls the set
        // over or closes the popup.
        GameData.getInstance().playData.attendCount++;

        // The date and the count are saved together, so a later check against attendDate sees
        // today as already claimed.
        SaveData.getInstance().setData(SaveData.SAVE_DATA.ATTEND_DATE, GameData.getInstance().playData.attendDate.ToString() );
        SaveData.getInstance().setData(SaveData.SAVE_DATA.ATTEND_COUNT, GameData.getInstance().playData.attendCount.ToString() );
        SaveData.getInstance().updateSaveData();
    }

    /// <summary>
    /// Passed as the close callback for unlock popups; it does nothing, so this popup stays open on
    /// its OK button.
    /// </summary>
    private void _onCloseUnlockPopup()
    {

    }

    public void onSelectClosePopup()
    {
        // Destroying the object triggers OnDisable, which removes REWARD_POPUP from the shared
        // popup list.
        Destroy(this.gameObject);
    }

    public void completeShowPopup()
    {
    }
}
