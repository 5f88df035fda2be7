/*
 * Drives the character-select popup. It shows one train at a time: its level and tails when the
 * train is owned, or its unlock condition and price when it is locked. The player can buy, select
 * or switch trains and tails from here. initCharacterSelectUI takes the current train's sequence
 * from GameData.selectedTrain and calls selectTrain; every navigation and purchase path also ends
 * in selectTrain, which redraws the panel and the main train view. selectTrain sets
 * _isActiveSelect and _isLockSelect, and selectTail sets _isActiveTailLockSelect and
 * _selectTailID. onSelectButton reads those flags to open the buy confirmation, ask for more
 * currency, or commit the choice, and onBuyButton then charges for whichever item onSelectButton
 * armed.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterSelectManager : MonoBehaviour
{
    public UILabel trainNameLabel;
    public UILabel totalLabel;

    public UILabel bestLabel;
    public UISprite bestText;

    public GameObject infoBg;
    public UISprite infoIcon;
    public UISprite infoGaugeBar;
    public UILabel infoGaugeLabel;
    public UILabel infoLevelLabel;
    public GameObject rareText;


    public GameObject lockBg;
    public UISprite lockIcon;
    public UILabel lockDescriptionLabel;
    public GameObject lockRareText;

    public GameObject selectButton;
    public GameObject selectButtonPanel;
    public UISprite selectButtonIcon;
    public UILabel selectButtonLabel;
    public GameObject selectButtonSalePanel;
    public GameObject selectButtonSaleIcon;
    public GameObject selectButtonPriceLabel;
    public GameObject selectButtonSalePriceLabel;
    public GameObject buyButton;

    public GameObject speedGearPanel;
    public List<GameObject> speedGearList = new List<GameObject>();

    /// <summary>
    /// Slots for tail cells, filled by index from the current train's tail list in selectTrain.
    /// Each slot's tailID is rewritten on every redraw, so selectTail can match a tapped tail to
    /// its slot, and that slot index is what gets stored for the train.
    /// </summary>
    public List<TailObjectInfo> tailObjectList = new List<TailObjectInfo>();
    [System.Serializable]
    public class TailObjectInfo
    {
        public GameData.TAIL_ID tailID;
        public GameObject obj;
        public GameObject icon;
    }
    /// <summary>
    /// Set by selectTrain for a locked train whose mission is a download, stage-star or best-score
    /// condition. onSelectButton returns at once while it is true.
    /// </summary>
    private bool _isLockSelect = false;

    /// <summary>
    /// True when the shown train is owned. onSelectButton then commits that train as the selected
    /// one instead of offering a purchase.
    /// </summary>
    private bool _isActiveSelect = false;
    /// <summary>
    /// True while a locked tail is picked. It routes onSelectButton and onBuyButton to the tail's
    /// price instead of the train's. It is cleared on close, on each left or right step, and after
    /// a tail is bought.
    /// </summary>
    private bool _isActiveTailLockSelect = false;
    private string _selectPointOn;
    private string _selectPointOff;

    /// <summary>
    /// Raised by onSelectButton when the player can afford the picked tail. onBuyButton checks it
    /// first, and onBuyBgButton clears it to dismiss the confirmation.
    /// </summary>
    private bool _isActiveTailBuyButton = false;
    public bool isActiveTailBuyButton { get { return _isActiveTailBuyButton; } }

    /// <summary>
    /// Train counterpart of the tail buy flag. onSelectButton raises it for an affordable
    /// coin-priced locked train, and onBuyButton and onBuyBgButton clear it.
    /// </summary>
    private bool _isActiveBuyButton = false;
    public bool isActiveBuyButton { get { return _isActiveBuyButton; } }

    /// <summary>
    /// 1-based position of the shown train, compared against TrainInfo.sequence. Navigation steps
    /// it, and getTrainID maps it back to a train id.
    /// </summary>
    private int _trainSequence;
    /// <summary>
    /// Train that tail choices and tail purchases are applied to. It is set at init and on each
    /// left or right step.
    /// </summary>
    private GameData.TRAIN_ID _selectTrainID;
    /// <summary>
    /// Last tail matched in selectTail. onSelectButton and onBuyButton look up its price in
    /// tailInfoDic.
    /// </summary>
    private GameData.TAIL_ID _selectTailID;
    void Awake()
    {
        _selectPointOn = "ui_character_select_1_";
        _selectPointOff = "ui_character_select_2_";
    }

    void Start()
    {

    }

	/// <summary>
	/// Adds CHARACTER_SELECT to the shared popupTypeList while this object is enabled. The Contains
	/// check keeps a repeated enable from adding a second entry; OnDisable removes the entry again.
	/// </summary>
	void OnEnable()
	{
		if(!GameData.getInstance().popupTypeList.Contains(GameData.POPUP_TYPE.CHARACTER_SELECT))
		{
			GameData.getInstance().popupTypeList.Add(GameData.POPUP_TYPE.CHARACTER_SELECT);
		}
	}
	
	void OnDisable()
	{
		if(GameData.getInstance().popupTypeList.Contains(GameData.POPUP_TYPE.CHARACTER_SELECT))
		{
			GameData.getInstance().popupTypeList.Remove(GameData.POPUP_TYPE.CHARACTER_SELECT);
		}
	}

    public void closeCharacterSelect()
    {
        _isActiveTailLockSelect = false;
        GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().activeMenu(GameData.MENU_TYPE.MAIN);
    }
    /// <summary>
    /// Opens the popup on the stored selected train. It looks up that train's sequence, resolves
    /// the sequence back through getTrainID, and passes the result to selectTrain. Before that, it
    /// fills the top score labels for the current mode.
    /// </summary>
    public void initCharacterSelectUI()
    {
        _selectTrainID = GameData.getInstance().selectedTrain;
        _trainSequence = GameData.getInstance().trainInfoDic[_selectTrainID.ToString()].sequence;

        _updateTopUI(GameData.getInstance().selectedMode);
        selectTrain((GameData.TRAIN_ID)getTrainID(_trainSequence));
    }

    /// <summary>
    /// Stage mode shows the best stage plus one, so a stored bestStage of 4 is shown as 5. Every
    /// other mode shows bestScore. The total score label is set in both cases.
    /// </summary>
    private void _updateTopUI(GameData.MODE_ID modeID)
    {
        if (modeID == GameData.MODE_ID.STAGE)
        {
            bestText.spriteName = "ui_background_stage";
            bestLabel.text = (GameData.getInstance().playData.bestStage + 1).ToString();
        }
        else
        {
            bestText.spriteName = "ui_background_best";
            bestLabel.text = GameData.getInstance().playData.bestScore.ToString();
        }
        totalLabel.text = GameData.getInstance().playData.totalScore.ToString();
    }

    /// <summary>
    /// Collects the TailInfo entries whose trainID matches, in the dictionary's enumeration order.
    /// selectTrain pairs them with tailObjectList slots by that index and compares the index with
    /// the train's selectedSequence.
    /// </summary>
    private List<GameData.TailInfo> _getTrainTailList(GameData.TRAIN_ID trainID)
    {
        List<GameData.TailInfo> list = new List<GameData.TailInfo>();
        foreach (KeyValuePair<string, GameData.TailInfo> item in GameData.getInstance().tailInfoDic)
        {
            if (item.Value.trainID == trainID)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }
    private void _updateTrainTotal()
    {

    }
    /// <summary>
    /// Redraws the whole panel for trainID. It first hides every toggled panel, resets
    /// _isLockSelect, shows the main tail and moves the train right, so both branches start from
    /// the same base state. An owned train gets the info panel, a level gauge and one cell per
    /// tail. Any other train gets the lock panel, plus a description and price chosen by its
    /// mission type, and the train is centred with its tail hidden. Both branches end by updating
    /// the train dust and the name label.
    /// </summary>
    public void selectTrain(GameData.TRAIN_ID trainID)
    {
        GameData.TrainData trainData = GameData.getInstance().getTrainData(trainID);
        _trainSequence = GameData.getInstance().trainInfoDic[trainID.ToString()].sequence;
        IMainGame mainGame = GameData.getInstance().getMainGame();
        GameObject mainTrain = mainGame.getMainUI(GameData.MAIN_UI.MAIN_TRAIN);
        GameObject mainHero = mainTrain.GetComponent<MainTrainManager>().mainHeroObject;

        GameData.TrainInfo trainInfo = GameData.getInstance().trainInfoDic[trainID.ToString()];
        GameData.LevelInfo trainLevelInfo = trainData.getTrainLevel();

        infoBg.SetActive(false);
        lockBg.SetActive(false);
        selectButtonPanel.SetActive(false);
        selectButtonSalePanel.SetActive(false);
        buyButton.SetActive(false);
        rareText.SetActive(false);
        lockRareText.SetActive(false);
        _isLockSelect = false;
        GameObject tailObject = GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN_TRAIN).GetComponent<MainTrainManager>().mainTailObject;
        GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN_TRAIN).GetComponent<MainTrainManager>().moveRightTrainObject();
        bool isActiveMainTail = true;

        tailObject.SetActive(true);

        _updateTrainTotal();

        // The first maxGear cells get numbered bar sprites and the rest get the lock sprite. With
        // maxGear 3 and five cells, cells show bar1, bar2 and bar3, followed by two lock sprites.
        for (int i = 0; i < speedGearList.Count; i++)
        {
            if (i < trainInfo.maxGear)
            {
                speedGearList[i].GetComponent<UISprite>().spriteName = "ui_character_info_speed_bar" + (i + 1).ToString();
            }
            else
            {
                speedGearList[i].GetComponent<UISprite>().spriteName = "ui_character_info_speed_lock";
            }
        }
        // The owned branch needs both a TrainData record and isGet; a null record is drawn through
        // the locked branch.
        if (trainData != null && trainData.isGet)
        {
            _isActiveSelect = true;
            infoBg.SetActive(true);

            selectButton.GetComponent<UISprite>().spriteName = "ui_button_select";

            if (trainInfo.special != null)
            {
                rareText.SetActive(true);
                infoBg.GetComponent<UISprite>().spriteName = "ui_character_info_raretrain";
            }
            else
            {
                infoBg.GetComponent<UISprite>().spriteName = "ui_character_info_tail_bg";
            }

            string icontName = "ui_character_icon_" + trainID.ToString();
            infoIcon.spriteName = icontName;

            infoLevelLabel.text = trainLevelInfo.level.ToString();
            string topText = trainLevelInfo.restExp.ToString() + "/" + trainLevelInfo.maxExp.ToString();
            infoGaugeLabel.text = topText;
            // The fill is restExp divided by maxExp. With 30 of 120 exp, the label reads 30/120
            // and the bar fills to 0.25.
            infoGaugeBar.fillAmount = (float)trainLevelInfo.restExp / (float)trainLevelInfo.maxExp;

            int selectedSequence = trainData.selectedSequence;

            List<GameData.TailInfo> tailList = _getTrainTailList(trainID);
            // All slots are hidden first, so a train with fewer tails than the previous one leaves
            // no old cells visible. The next loop re-shows one slot per tail, by index.
            for (int i = 0; i < tailObjectList.Count; i++)
            {

                tailObjectList[i].obj.SetActive(false);
            }
            for (int i = 0; i < tailList.Count; i++)
            {
                tailObjectList[i].obj.SetActive(true);
                GameData.TailInfo tailInfo = GameData.getInstance().tailInfoDic[tailList[i].tailID.ToString()];
                GameData.TailData tailData = GameData.getInstance().getTailData(tailList[i].tailID);
                // A tail counts as locked unless its TailData.isActive is set.
                bool isLock = true;
                if (tailData.isActive)
                {
                    isLock = false;
                }

                bool isSelected = false;

                // Only the slot whose 0-based index equals the stored selectedSequence is drawn as
                // selected and drives the main train's tail animation. This is the same index that
                // selectTail passes on when it saves a choice.
                if (i == selectedSequence)
                {
                    GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN_TRAIN).GetComponent<MainTrainManager>().updateTailAnimation(tailList[i].tailID, isLock);
                    isSelected = true;
                }

                tailObjectList[i].tailID = tailList[i].tailID;
                // Each cell receives selectTail as its callback, so tapping a cell calls back into
                // this manager with that cell's tail id.
                tailObjectList[i].obj.GetComponent<CharacterTailCellManager>().initTailCell(tailList[i].tailID, isLock, isSelected, selectTail);

            }

            string mainAnimationName = "train_" + trainInfo.name + "_left";
            mainHero.GetComponent<tk2dSpriteAnimator>().Play(mainAnimationName);
        }
        else
        {
            _isActiveSelect = false;
            lockBg.SetActive(true);
            if (trainInfo.special != null)
            {
                lockRareText.SetActive(true);
                lockBg.GetComponent<UISprite>().spriteName = "ui_character_info_raretrain";
            }
            else
            {
                lockBg.GetComponent<UISprite>().spriteName = "ui_character_info_tail_bg";
            }

            // The first three mission branches block purchase through _isLockSelect, switch to the
            // off button sprite, and show the unlock condition. USD_199 shows a price with no
            // sale. Any other mission shows the price with the train's sale applied.
            selectButton.GetComponent<UISprite>().spriteName = "ui_button_bg";
            //MISSION_TYPE
            if (trainInfo.missionType == GameData.CHARACTER_MISSION.DOWNLOAD_INFINTESTAIRS)
            {
                _isLockSelect = true;
                selectButton.GetComponent<UISprite>().spriteName = "ui_button_select_off";
                lockDescriptionLabel.text = LanguageManager.getInstance().getUnlockDownload();
            }
            else if (trainInfo.missionType == GameData.CHARACTER_MISSION.STAGE_MODE)
            {
                _isLockSelect = true;
                selectButton.GetComponent<UISprite>().spriteName = "ui_button_select_off";
                lockDescriptionLabel.text = LanguageManager.getInstance().getStageModeStar(trainInfo.condition);
            }
            else if (trainInfo.missionType == GameData.CHARACTER_MISSION.BEST)
            {
                _isLockSelect = true;
                selectButton.GetComponent<UISprite>().spriteName = "ui_button_select_off";
                lockDescriptionLabel.text = LanguageManager.getInstance().getMissionBest(trainInfo.condition);
            }
            else if (trainInfo.missionType == GameData.CHARACTER_MISSION.USD_199)
            {

                // The sale argument is left at its default of 0 here, so the single-price panel is
                // used. With USD currency, a price of 2 is shown as 1.99.
                GameData.CURRENCY_TYPE currencyType = trainInfo.currencyType;
                int price = trainInfo.price;

                _activeSelectButtonPanel(currencyType, price);

                lockDescriptionLabel.text = LanguageManager.getInstance().getDashFreeDescription();

            }
            else
            {
                GameData.CURRENCY_TYPE currencyType = trainInfo.currencyType;
                int price = trainInfo.price;
                int sale = trainInfo.sale;
                _activeSelectButtonPanel(currencyType, price, sale);
                lockDescriptionLabel.text = LanguageManager.getInstance().getPossibleUnlockCoinDescription();
            }

            // Locked trains hide the main tail and centre the train. isActiveMainTail becomes
            // false, and that value is passed to updateTrainDust below.
            tailObject.SetActive(false);
            GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN_TRAIN).GetComponent<MainTrainManager>().moveCenterTrainObject();

            string mainAnimationName = "train_" + trainInfo.name + "_lock";
            mainHero.GetComponent<tk2dSpriteAnimator>().Play(mainAnimationName);

            string iconName = "ui_character_icon_" + trainID.ToString() + "_off";
            lockIcon.spriteName = iconName;

            isActiveMainTail = false;
        }
        GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN_TRAIN).GetComponent<MainTrainManager>().updateTrainDust(trainID, isActiveMainTail);
        trainNameLabel.text = GameData.getInstance().trainInfoDic[trainID.ToString()].getNameText();
    }

    /// <summary>
    /// Fills the price button. A positive sale shows the sale panel: the original price, and the
    /// reduced price computed as sale percent of price and truncated, so price 1000 with sale 70
    /// shows 1000 and 700. For a non-coin currency, both sale labels are set to empty strings.
    /// Without a sale, the single-price panel shows coins or gems as the plain number, and USD as
    /// (price - 1) followed by .99. selectTrain hides both panels before calling this.
    /// </summary>
    private void _activeSelectButtonPanel(GameData.CURRENCY_TYPE currencyType, int price, int sale = 0)
    {
        // The background is reset first because the USD branch below swaps it for a different
        // sprite.
        selectButton.GetComponent<UISprite>().spriteName = "ui_button_bg";
        if (sale > 0)
        {
            selectButtonSalePanel.SetActive(true);

            string originPrice = string.Empty;
            string saledPrice = string.Empty;
            if (currencyType == GameData.CURRENCY_TYPE.COIN)
            {
                selectButtonSaleIcon.GetComponent<UISprite>().spriteName = "ui_gameover_video_coin";
                originPrice = price.ToString();
                saledPrice = ((int)(price * (sale / 100.0f))).ToString();
            }


            selectButtonPriceLabel.GetComponent<UILabel>().text = originPrice;
            selectButtonSalePriceLabel.GetComponent<UILabel>().text = saledPrice;
        }
        else
        {
            selectButtonPanel.SetActive(true);
            string pointPrice = string.Empty;

            if (currencyType == GameData.CURRENCY_TYPE.COIN)
            {
                selectButtonIcon.spriteName = "ui_gameover_video_coin";
                pointPrice = price.ToString();
            }
            else if (currencyType == GameData.CURRENCY_TYPE.GEM)
            {
                selectButtonIcon.spriteName = "ui_gameover_video_gem";
                pointPrice = price.ToString();
            }
            else if (currencyType == GameData.CURRENCY_TYPE.USD)
            {
                selectButtonIcon.spriteName = "ui_character_icon_price";
                pointPrice = (price - 1) + ".99";
                selectButton.GetComponent<UISprite>().spriteName = "ui_button2_bg";
            }
            selectButtonLabel.text = pointPrice;
        }


    }

    /// <summary>
    /// Finds the tail of trainID whose 1-based TailInfo.sequence is one more than the 0-based
    /// selectedSequence, so selectedSequence 0 matches sequence 1. The tail id is parsed from the
    /// dictionary key. If nothing matches, locomotive1 is returned.
    /// </summary>
    private GameData.TAIL_ID _getTailID(GameData.TRAIN_ID trainID, int selectedSequence)
    {
        foreach (KeyValuePair<string, GameData.TailInfo> item in GameData.getInstance().tailInfoDic)
        {
            if (item.Value.trainID == trainID && item.Value.sequence - 1 == selectedSequence)
            {
                return (GameData.TAIL_ID)(System.Enum.Parse(typeof(GameData.TAIL_ID), item.Key));
            }
        }
        return GameData.TAIL_ID.locomotive1;
    }

    /// <summary>
    /// Marks the matching slot selected and redraws every other slot as unselected. For an active
    /// tail, the tail is stored in GameData.selectedTail, saved, and its slot index i is passed to
    /// updateTrainData. For a locked tail, _isActiveTailLockSelect is armed and the tail's price is
    /// shown with no sale, so the next select tap offers it for purchase.
    /// </summary>
    public void selectTail(GameData.TAIL_ID tailID)
    {
        for (int i = 0; i < tailObjectList.Count; i++)
        {
            bool isSelected = false;
            if (tailObjectList[i].tailID == tailID)
            {
                GameData.TailData tailData = GameData.getInstance().getTailData(tailID);

                bool isLock = false;
                _selectTailID = tailID;
                _isActiveTailLockSelect = false;
                // Hiding the price panel and restoring the select sprite clears any price left
                // over from a previously picked locked tail.
                selectButtonPanel.SetActive(false);
                selectButton.GetComponent<UISprite>().spriteName = "ui_button_select";
                isSelected = true;
                if (tailData.isActive)
                {
                    GameData.getInstance().selectedTail = tailID;
                    SaveData.getInstance().setData(SaveData.SAVE_DATA.SELECTED_TAIL, GameData.getInstance().selectedTail.ToString());
                    GameData.getInstance().updateTrainData(_selectTrainID, null, null, false, i);

                }
                else
                {
                    isLock = true;
                    _isActiveTailLockSelect = true;
                    GameData.TailInfo tailInfo = GameData.getInstance().tailInfoDic[tailID.ToString()];


                    GameData.CURRENCY_TYPE currencyType = tailInfo.currencyType;
                    int price = tailInfo.price;

                    this._activeSelectButtonPanel(currencyType, price,0);
                }
                GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN_TRAIN).GetComponent<MainTrainManager>().updateTailAnimation(tailID, isLock);
            }
            tailObjectList[i].obj.GetComponent<CharacterTailCellManager>().updateTailCell(isSelected);
        }
    }

    /// <summary>
    /// Steps to the previous train and keeps stepping until it reaches an active one. Going below 1
    /// wraps to TRAIN_ID.max converted to an int. For example, if max converts to 5, stepping left
    /// from 1 passes 0, then wraps to 5. The loop ends only on a sequence whose train is active.
    /// </summary>
    public void onLeftButton()
    {
        _trainSequence--;
        while (!_isActiveCharacter(_trainSequence))
        {
            _trainSequence--;
            if (_trainSequence < 1)
            {
                _trainSequence = System.Convert.ToInt32(GameData.TRAIN_ID.max);
            }
        }
        _isActiveTailLockSelect = false;
		_selectTrainID = (GameData.TRAIN_ID)getTrainID(_trainSequence);
        Debug.Log("SELECTED TRAIN ID = " + _selectTrainID);
        selectTrain((GameData.TRAIN_ID)getTrainID(_trainSequence));
    }

    /// <summary>
    /// A sequence that no train uses counts as inactive, so the navigation loops move past gaps and
    /// past both ends.
    /// </summary>
    private bool _isActiveCharacter(int sequence)
    {
        GameData.TRAIN_ID? trainID = getTrainID(sequence);
        if (trainID == null)
        {
            return false;
        }
        return GameData.getInstance().trainInfoDic[trainID.ToString()].isActive;
    }

    /// <summary>
    /// Linear search of trainInfoDic by sequence; it returns the first match in enumeration order,
    /// or null when none matches. Callers cast the result straight to TRAIN_ID.
    /// </summary>
    public GameData.TRAIN_ID? getTrainID(int sequence)
    {
        foreach (KeyValuePair<string, GameData.TrainInfo> item in GameData.getInstance().trainInfoDic)
        {
            if (item.Value.sequence == sequence)
            {
                return (item.Value.trainID);
            }
        }
        return null;
    }

    /// <summary>
    /// Mirror of onLeftButton: stepping past TRAIN_ID.max as an int wraps to sequence 1.
    /// </summary>
    public void onRightButton()
    {
        _trainSequence++;
        while (!_isActiveCharacter(_trainSequence))
        {
            _trainSequence++;
            if (_trainSequence > System.Convert.ToInt32(GameData.TRAIN_ID.max))
            {
                _trainSequence = 1;
            }
        }
        _isActiveTailLockSelect = false;
        _selectTrainID = (GameData.TRAIN_ID)getTrainID(_trainSequence);
        selectTrain((GameData.TRAIN_ID)getTrainID(_trainSequence));
    }

    /// <summary>
    /// Records the tail as bought. It passes the tail's 0-based slot (TailInfo.sequence minus 1) to
    /// updateTrainData for the current train, then marks the tail active through updateTailData.
    /// </summary>
    private void _unlockTail(GameData.TAIL_ID tailID)
    {
        GameData.TailInfo tailInfo = GameData.getInstance().tailInfoDic[tailID.ToString()];

        GameData.getInstance().updateTrainData(_selectTrainID, null, null, null, tailInfo.sequence - 1);

        GameData.getInstance().updateTailData(tailID, true);
    }
    
    public void onSelectCollectionButton()
    {
        GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().showCollection();
    }

    /// <summary>
    /// Dismisses the purchase confirmation when its background is tapped. Only one buy flag is
    /// cleared per tap, and the train flag is checked first.
    /// </summary>
    public void onBuyBgButton()
    {
        if (_isActiveBuyButton)
        {
            buyButton.SetActive(false);
            _isActiveBuyButton = false;
        }
        else if (_isActiveTailBuyButton)
        {
            buyButton.SetActive(false);
            _isActiveTailBuyButton = false;
        }
    }

    /// <summary>
    /// Confirms a purchase that onSelectButton armed after checking the balance. With the tail flag
    /// raised, it charges the picked tail's price in coins, or in gems for any other currency,
    /// unlocks the tail and redraws the current train. Otherwise, it charges the shown train,
    /// applying the sale percent to coin prices, then unlocks the train and redraws it.
    /// </summary>
    public void onBuyButton()
    {
        if (_isActiveTailBuyButton)
        {
            GameData.TailInfo tailInfo = GameData.getInstance().tailInfoDic[_selectTailID.ToString()];
            if (tailInfo.currencyType == GameData.CURRENCY_TYPE.COIN)
            {
                int price = tailInfo.price;
                GameData.getInstance().playData.coinCount -= price;
                GameData.getInstance().updateCoinCount(true);

                AnalyticsManager.getInstance().sendGoogleAnalytics(AnalyticsManager.ANALYTICS_CATEGORY.coin_use, AnalyticsManager.ANALYTICS_ACTION.coin_tail, tailInfo.tailID.ToString());
                _unlockTail(_selectTailID);
                selectTrain(_selectTrainID);
            }
            else
            {
                int price = tailInfo.price;
                GameData.getInstance().playData.gemCount -= price;
                GameData.getInstance().updateGemCount(true);
                _unlockTail(_selectTailID);
                selectTrain(_selectTrainID);
            }
            GameData.getInstance().getMainGame().playBuySound();
            // Both tail flags are cleared, so the next select tap is judged against the redrawn
            // state.
            _isActiveTailBuyButton = false;
            _isActiveTailLockSelect = false;
        }
        else
        {
            GameData.TRAIN_ID trainID = (GameData.TRAIN_ID)getTrainID(_trainSequence);
            GameData.TrainInfo trainInfo = GameData.getInstance().trainInfoDic[trainID.ToString()];
            GameData.TrainData trainData = GameData.getInstance().getTrainData(trainID);

            if (trainInfo.currencyType == GameData.CURRENCY_TYPE.COIN)
            {
                int price = trainInfo.price;
                if (trainInfo.sale > 0)
                {
                    // Uses the same sale rule as onSelectButton, so the amount charged matches the
                    // amount the balance was checked against.
                    price = (int)(price * (trainInfo.sale / 100.0f));
                }

                GameData.getInstance().playData.coinCount -= price;
                GameData.getInstance().updateCoinCount(true);

                AnalyticsManager.getInstance().sendGoogleAnalytics(AnalyticsManager.ANALYTICS_CATEGORY.coin_use, AnalyticsManager.ANALYTICS_ACTION.coin_train, trainInfo.trainID.ToString());

                GameData.getInstance().unlockTrain(trainID);
                selectTrain(trainID);
            }
            else
            {
                int price = trainInfo.price;
                GameData.getInstance().playData.gemCount -= price;

                GameData.getInstance().updateGemCount(true);
                GameData.getInstance().unlockTrain(trainID);
                selectTrain(trainID);
            }
            GameData.getInstance().getMainGame().playBuySound();
            _isActiveBuyButton = false;
        }
    }
    /// <summary>
    /// Checks the state set by selectTrain and selectTail, in this order. A train locked by a
    /// mission does nothing. A picked locked tail opens the confirmation when coins or gems cover
    /// its price; otherwise it shows the need-coin action or the gem shop. A locked coin-priced
    /// train does the same using its sale-adjusted price. An owned train is made the selected
    /// train, saved, plays its horn, has its stored tail reapplied, and returns to the main menu.
    /// </summary>
    public void onSelectButton()
    {
        if (_isLockSelect)
        {
            return;
        }
        
        if (_isActiveTailLockSelect)
        {
            GameData.TailInfo tailInfo = GameData.getInstance().tailInfoDic[_selectTailID.ToString()];


            if (tailInfo.currencyType == GameData.CURRENCY_TYPE.COIN)
            {
                int price = tailInfo.price;
                if (GameData.getInstance().playData.coinCount >= price)
                {
                    _isActiveTailBuyButton = true;
                    buyButton.SetActive(true);
                }
                else
                {
                    GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().runNeedCoinAction();
                }
            }
            else
            {
                int price = tailInfo.price;
                if (GameData.getInstance().playData.gemCount >= price)
                {
                    _isActiveTailBuyButton = true;
                    buyButton.SetActive(true);
                }
                else
                {
                    GameData.getInstance().getMainGame().showGemShop();
                }
            }
        }
        else if (!_isActiveSelect)
        {
            GameData.TRAIN_ID trainID = (GameData.TRAIN_ID)getTrainID(_trainSequence);
            GameData.TrainInfo trainInfo = GameData.getInstance().trainInfoDic[trainID.ToString()];
            GameData.TrainData trainData = GameData.getInstance().getTrainData(trainID);
            if (trainInfo.currencyType == GameData.CURRENCY_TYPE.COIN)
            {
                int price = trainInfo.price;
                if (trainInfo.sale > 0)
                {
                    // A sale of 50 on a 400-coin train lowers the required balance to 200, the
                    // same amount onBuyButton later deducts.
                    price = (int)(price * (trainInfo.sale / 100.0f));
                }
                if (GameData.getInstance().playData.coinCount >= price)
                {
                    _isActiveBuyButton = true;
                    buyButton.SetActive(true);
                }
                else
                {
                    GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().runNeedCoinAction();
                }
            }
            else
            {
            }
        }
        else
        {
            GameData.TRAIN_ID trainID = (GameData.TRAIN_ID)getTrainID(_trainSequence);
            GameData.getInstance().selectedTrain = trainID;
            SaveData.getInstance().setData(SaveData.SAVE_DATA.SELECTED_TRAIN, GameData.getInstance().selectedTrain.ToString());
            // The selection is flushed to storage before the popup hands control back to the main
            // menu.
            SaveData.getInstance().updateSaveData();
            GameData.getInstance().getMainGame().playSound("train/sound_" + trainID.ToString() + "_horn");

            GameData.TrainData trainData = GameData.getInstance().getTrainData(trainID);
            // The stored 0-based slot is mapped back to a tail id so that selectTail can store and
            // save it as the selected tail again.
            GameData.TAIL_ID tailID = _getTailID(trainID, trainData.selectedSequence);

            selectTail(tailID);
            GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().activeMenu(GameData.MENU_TYPE.MAIN);

        }
    }
    private void _completePurchaseItem()
    {
        selectTrain(_selectTrainID);
    }
}
