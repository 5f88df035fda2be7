/*
 * Holds the game's shared state in one process-wide instance. It builds fixed catalogs of trains,
 * tails and maps at construction, loads the player's per-item progress from saved JSON strings,
 * and keeps the mission slots, current selections, prices and ad callbacks. The ...Info classes
 * are static definitions keyed by enum name, and the ...Data classes record what the player owns;
 * each update method changes the object, rewrites its JSON string and hands the whole serialized
 * collection to SaveData, committing only when asked. Mission progress flows from
 * updateMissionScore or updateMissionPvpWin through updateMissionData into checkMissionComplete,
 * which signals the IMainGame registered through setMainGame.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LitJson;
using UnityEngine.Advertisements;

/// <summary>
/// Derives from Singleton&lt;GameData&gt; but also creates its own instance in a static field
/// further down. The getInstance method declared here returns that field, and the constructor
/// builds every catalog before any caller can reach them.
/// </summary>
public class GameData : Singleton<GameData>
{
    /// <summary>
    /// Unix epoch in UTC, the zero point for getCurrentMilliseconds and getCurrentTime, so both
    /// return milliseconds counted from it.
    /// </summary>
    public readonly static DateTime Jan1st1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// Application and store product identifiers. They are instance fields, not constants, so
    /// callers reach them through getInstance().
    /// </summary>
    public readonly string PACKAGE_NAME = "com.pelrobex.InfiniteTrain";
    public readonly string INAPP_ITEM1_ID = "com.pelrobex.infinitetrain.gem01";
    public readonly string INAPP_ITEM2_ID = "com.pelrobex.infinitetrain.gem02";
    public readonly string INAPP_ITEM3_ID = "com.pelrobex.infinitetrain.gem03";
    public readonly string INAPP_ITEM4_ID = "com.pelrobex.infinitetrain.coin01";
    public readonly string INAPP_ITEM5_ID = "com.pelrobex.infinitetrain.coin02";
    public readonly string INAPP_ITEM6_ID = "com.pelrobex.infinitetrain.coin03";

    /// <summary>
    /// Keys of _priceDic; the constructor assigns a price to each of the ten members, so indexing
    /// the table by any INAPP_ID succeeds until the priceDic setter replaces it.
    /// </summary>
    public enum INAPP_ID
    {
        GEM_1, GEM_2, GEM_3, DASH_TICKET_1, DASH_TICKET_2, DASH_TICKET_3, COIN_1, COIN_2, COIN_3, GENIE
    };

    /// <summary>
    /// Ordinal layout: U1L1 to U9L9 take 0 to 80, U1R1 to U9R9 take 81 to 161, and U5 is 162.
    /// Inserting a member shifts every later ordinal, which changes the integer form of all values
    /// after it.
    /// </summary>
    public enum BLOCK_TYPE
    {
        U1L1,
        U1L2,
        U1L3,
        U1L4,
        U1L5,
        U1L6,
        U1L7,
        U1L8,
        U1L9,

        U2L1,
        U2L2,
        U2L3,
        U2L4,
        U2L5,
        U2L6,
        U2L7,
        U2L8,
        U2L9,

        U3L1,
        U3L2,
        U3L3,
        U3L4,
        U3L5,
        U3L6,
        U3L7,
        U3L8,
        U3L9,

        U4L1,
        U4L2,
        U4L3,
        U4L4,
        U4L5,
        U4L6,
        U4L7,
        U4L8,
        U4L9,

        U5L1,
        U5L2,
        U5L3,
        U5L4,
        U5L5,
        U5L6,
        U5L7,
        U5L8,
        U5L9,

        U6L1,
        U6L2,
        U6L3,
        U6L4,
        U6L5,
        U6L6,
        U6L7,
        U6L8,
        U6L9,

        U7L1,
        U7L2,
        U7L3,
        U7L4,
        U7L5,
        U7L6,
        U7L7,
        U7L8,
        U7L9,

        U8L1,
        U8L2,
        U8L3,
        U8L4,
        U8L5,
        U8L6,
        U8L7,
        U8L8,
        U8L9,

        U9L1,
        U9L2,
        U9L3,
        U9L4,
        U9L5,
        U9L6,
        U9L7,
        U9L8,
        U9L9,

        U1R1,
        U1R2,
        U1R3,
        U1R4,
        U1R5,
        U1R6,
        U1R7,
        U1R8,
        U1R9,

        U2R1,
        U2R2,
        U2R3,
        U2R4,
        U2R5,
        U2R6,
        U2R7,
        U2R8,
        U2R9,

        U3R1,
        U3R2,
        U3R3,
        U3R4,
        U3R5,
        U3R6,
        U3R7,
        U3R8,
        U3R9,

        U4R1,
        U4R2,
        U4R3,
        U4R4,
        U4R5,
        U4R6,
        U4R7,
        U4R8,
        U4R9,

        U5R1,
        U5R2,
        U5R3,
        U5R4,
        U5R5,
        U5R6,
        U5R7,
        U5R8,
        U5R9,

        U6R1,
        U6R2,
        U6R3,
        U6R4,
        U6R5,
        U6R6,
        U6R7,
        U6R8,
        U6R9,

        U7R1,
        U7R2,
        U7R3,
        U7R4,
        U7R5,
        U7R6,
        U7R7,
        U7R8,
        U7R9,

        U8R1,
        U8R2,
        U8R3,
        U8R4,
        U8R5,
        U8R6,
        U8R7,
        U8R8,
        U8R9,

        U9R1,
        U9R2,
        U9R3,
        U9R4,
        U9R5,
        U9R6,
        U9R7,
        U9R8,
        U9R9,

        U5,
    };

    /// <summary>
    /// The explicit values set an order. BG sits far below everything, the play objects run from 0
    /// to 4, TAIL is 100, and the last three are derived from TAIL as 121, 122 and 123, so changing
    /// TAIL moves those three with it.
    /// </summary>
    public enum GAME_LAYER
    {
        BG = -30000,
        BLOCK = 0,
        BLOCK_OBJECT = 1,
        SPEED_UP = 2,
        HERO = 3,
        SPEED_LEFT = 4,
        TAIL = 100,
        TAIL_GET_EFFECT = GameData.GAME_LAYER.TAIL + 21,
        COMBO_EFFECT = GameData.GAME_LAYER.TAIL + 22,
        MAIN_UI = GameData.GAME_LAYER.TAIL + 23
    }

    /// <summary>
    /// Four travel directions for the hero; ordinals 0 to 3 in the order listed.
    /// </summary>
    public enum HERO_WAY
    {
        UP, LEFT, RIGHT, DOWN
    };

    public enum STAGE_TYPE
    {
        CITY
    };

    /// <summary>
    /// Rail pieces, including the two-step turns whose names give the first direction, then the
    /// second.
    /// </summary>
    public enum RAIL_WAY
    {
        LEFT, RIGHT, UP, LEFT_UP, RIGHT_UP, UP_LEFT, UP_RIGHT
    };

    /// <summary>
    /// MAX follows the five real levels, so it can act as a count or an upper bound for loops over
    /// levels.
    /// </summary>
    public enum BLOCK_LEVEL
    {
        LEVEL1, LEVEL2, LEVEL3, LEVEL4, LEVEL5, MAX
    };

    /// <summary>
    /// Popup kinds; popupTypeList holds a sequence of these values.
    /// </summary>
    public enum POPUP_TYPE
    {
        PAUSE, CHARACTER_SELECT, MAP_SELECT, MODE_SELECT, SETTING, SHOP, COIN_SHOP, GEM_SHOP, MISSION, CONTINUE, SHARE,
        POPUP, UNLOCK_POPUP, REWARD_POPUP, ATTEND_POPUP, TUTORIAL, COLLECTION, PVP_POPUP, PVP_RESULT_POPUP, PROMOTION_POPUP,
        PVP_TIER, STAGE_MODE_POPUP, REWARD_SLOT_POPUP, REWARD_SLOT, PVP_SELECT
    }

    public enum BLOCK_WAY
    {
        CENTER, UP, LEFT, RIGHT, DOWN
    };

    public enum MENU_TYPE
    {
        MAIN, GAME, RESULT, MAP, CHARACTER, MODE, MISSION, COLLECTION, COIN_SHOP, GEM_SHOP
    };

    public enum MAIN_UI
    {
        MAIN, RESULT, GAME_TOP, MAIN_TRAIN, SETTING, MISSION, COIN_SHOP, GEM_SHOP, REWARD_SLOT_POPUP
    }

    /// <summary>
    /// Game modes; selectedMode and previousSelectMode hold one of them.
    /// </summary>
    public enum MODE_ID
    {
        NORMAL, STAGE, REALTIME
    }

    /// <summary>
    /// STAGE_1 to STAGE_90 have ordinals 0 to 89 and index the speed tables in getStageModeSpeed.
    /// STAGE_MAX is 90, the value that getStageModeAllClear compares playData.bestStage against.
    /// </summary>
    public enum MODE_STAGE_ID
    {
        STAGE_1, STAGE_2, STAGE_3, STAGE_4, STAGE_5,
        STAGE_6, STAGE_7, STAGE_8, STAGE_9, STAGE_10,
        STAGE_11, STAGE_12, STAGE_13, STAGE_14, STAGE_15,
        STAGE_16, STAGE_17, STAGE_18, STAGE_19, STAGE_20,
        STAGE_21, STAGE_22, STAGE_23, STAGE_24, STAGE_25,
        STAGE_26, STAGE_27, STAGE_28, STAGE_29, STAGE_30,
        STAGE_31, STAGE_32, STAGE_33, STAGE_34, STAGE_35,
        STAGE_36, STAGE_37, STAGE_38, STAGE_39, STAGE_40,
        STAGE_41, STAGE_42, STAGE_43, STAGE_44, STAGE_45,
        STAGE_46, STAGE_47, STAGE_48, STAGE_49, STAGE_50,
        STAGE_51, STAGE_52, STAGE_53, STAGE_54, STAGE_55,
        STAGE_56, STAGE_57, STAGE_58, STAGE_59, STAGE_60,
        STAGE_61, STAGE_62, STAGE_63, STAGE_64, STAGE_65,
        STAGE_66, STAGE_67, STAGE_68, STAGE_69, STAGE_70,
        STAGE_71, STAGE_72, STAGE_73, STAGE_74, STAGE_75,
        STAGE_76, STAGE_77, STAGE_78, STAGE_79, STAGE_80,
        STAGE_81, STAGE_82, STAGE_83, STAGE_84, STAGE_85,
        STAGE_86, STAGE_87, STAGE_88, STAGE_89, STAGE_90,
        STAGE_MAX
    };

    public enum EMOTICON_TYPE
    {
        angry, sad, smile
    };

    /// <summary>
    /// Each member's name, through ToString(), is the key in the train dictionaries and in the JSON
    /// strings sent to SaveData, so renaming a member changes the saved key. max is the sentinel
    /// that isInvisibleTrain excludes from loading.
    /// </summary>
    public enum TRAIN_ID
    {
        locomotive, business, shark, subway, roller, pirate, space, sushi,
        skull, chicken, cat, reaper, cupcake, knight, hstrain, crocodile,
        frog, hamburger, beer, foodtruck, gacha, robot, firetruck, update,
        max
    };

    /// <summary>
    /// Three tails per train, following TRAIN_ID order; the update train has none. Names are the
    /// keys of _tailInfoDic and _tailDataDic. max is a sentinel that loadTailData still gives a
    /// record and that getTailMaxAmount skips.
    /// </summary>
    public enum TAIL_ID
    {
        locomotive1, locomotive2, locomotive3,
        business1, business2, business3,
        shark1, shark2, shark3,
        subway1, subway2, subway3,
        roller1, roller2, roller3,
        pirate1, pirate2, pirate3,
        space1, space2, space3,
        sushi1, sushi2, sushi3,
        skull1, skull2, skull3,
        chicken1, chicken2, chicken3,
        cat1, cat2, cat3,
        reaper1, reaper2, reaper3,
        cupcake1, cupcake2, cupcake3,
        knight1, knight2, knight3,
        hstrain1, hstrain2, hstrain3,
        crocodile1, crocodile2, crocodile3,
        frog1, frog2, frog3,
        hamburger1, hamburger2, hamburger3,
        beer1, beer2, beer3,
        foodtruck1, foodtruck2, foodtruck3,
        gacha1, gacha2, gacha3, 
        robot1, robot2, robot3,
        firetruck1, firetruck2, firetruck3,
        
        max
    };

    /// <summary>
    /// bonus gets no MapInfo in _initMap, so getRandomMap skips ids without a catalog entry, while
    /// loadMapData still creates a MapData for bonus. max is the sentinel that isInvisibleMap
    /// excludes.
    /// </summary>
    public enum MAP_ID
    {
        grassland, desert, lake, snow, cemetery, snack, space, swamp, lava, seabed, factory, sky, bonus, 
        max
    };

    /// <summary>
    /// Unlock rule of a train. getIsUnlockTrain evaluates only BEST and STAGE_MODE and returns
    /// false for every other member.
    /// </summary>
    public enum CHARACTER_MISSION
    {
        BEST, TOTAL, CHAR_BEST, DOWNLOAD_INFINTESTAIRS, COIN, ATTEND, STAGE_MODE, USD_199
    };

    /// <summary>
    /// Unlock rule of a map. _initMap uses TOTAL for the score-gated maps, ATTEND for snack and
    /// swamp, and COIN for factory and sky; getNextMapSequence walks only the TOTAL maps.
    /// </summary>
    public enum MAP_MISSION
    {
        TOTAL, ATTEND, COIN
    };

    /// <summary>
    /// Declaration order is the ranking. getMedalType maps a score onto these, and
    /// updateMissionScore and getRandomMedal compare members with &gt;= and &lt;=, so reordering
    /// changes mission results.
    /// </summary>
    public enum MEDAL_TYPE
    {
        bronze, silver, gold, diamond, rainbow
    }

    /// <summary>
    /// Stored by ordinal in MissionInfo.condition for COMBO missions; updateMissionScore maps each
    /// member to the matching ScoreData counter.
    /// </summary>
    public enum COMBO_TYPE
    {
        infinite, amazing, nice, wow
    }

    /// <summary>
    /// Input style kept in playData.controlType; BUTTON is the default for a new PlayData.
    /// </summary>
    public enum CONTROL_TYPE
    {
        BUTTON, SLIDE
    };

    /// <summary>
    /// Currency of a catalog price; every train and tail in the catalogs here uses COIN.
    /// </summary>
    public enum CURRENCY_TYPE
    {
        GEM, COIN, USD
    };

    public enum REWARD_TYPE
    {
        DASH_TICKET, COIN
    };

    /// <summary>
    /// Mission kinds. getActiveMissionTypeList offers all of them except COMBO and PVP for random
    /// assignment, and getMissionInfo derives each kind's condition and target count.
    /// </summary>
    public enum MISSION_TYPE
    {
        TRAIN_BEST, TRAIN_TOTAL, MAP_TOTAL, MEDAL_TOTAL, TAIL_TOTAL, COMBO, BONUS_TOTAL, PVP
    };

    public enum CORNER_TYPE
    {
        UP_LEFT, UP_RIGHT, LEFT_UP, RIGHT_UP
    };

    public enum TRAP_WAY
    {
        UP_LEFT, UP_RIGHT, LEFT_UP, RIGHT_UP, LEFT_RIGHT
    };

    public enum SPRITE_COLLECTION
    {
        CHARACTER, CHARACTER2
    }

    public enum UNLOCK_TYPE
    {
        TRAIN, TAIL, MAP, STAGE_MODE, STAGE_ALLCLEAR
    }

    public enum UNLOCK_POPUP_TYPE
    {
        CHARACTER, MAP, TAIL, STAGE_MODE
    }

    public enum DASH_TYPE
    {
        NORMAL, POWER
    }

    public enum ACHIEVEMENT_TYPE
    {
        ACHIEVEMENT_1, ACHIEVEMENT_2, ACHIEVEMENT_3,
        ACHIEVEMENT_4, ACHIEVEMENT_5, ACHIEVEMENT_6,
        ACHIEVEMENT_7, ACHIEVEMENT_8, ACHIEVEMENT_9,
        ACHIEVEMENT_10, ACHIEVEMENT_11, ACHIEVEMENT_12,
        ACHIEVEMENT_13, ACHIEVEMENT_14, ACHIEVEMENT_15,
        ACHIEVEMENT_16, ACHIEVEMENT_17, ACHIEVEMENT_18,
        ACHIEVEMENT_19, ACHIEVEMENT_20, ACHIEVEMENT_21,
        ACHIEVEMENT_22, ACHIEVEMENT_23, ACHIEVEMENT_24,
        ACHIEVEMENT_25, ACHIEVEMENT_MAX
    }

    /// <summary>
    /// Keys of _onOffDic; updateOnOff stores one flag and resends the whole dictionary to SaveData.
    /// </summary>
    public enum ONOFF_ID
    {
        IS_ON_BGM, IS_ON_SOUND, IS_ON_VIBRATOR, IS_REMOVE_ADS, IS_UNLOCK_STAGE, IS_NEW_MODE,
        IS_NEW_CHARACTER, IS_NEW_MAP, IS_UPDATE_SETTING_CONTROL, IS_UPDATE_STAGE_LEVEL, IS_UPDATE_STAGE_LEVEL2
    }

    /// <summary>
    /// Result of getDragWay, which returns CENTER for a drag shorter than its threshold and for
    /// angles outside the up, left and right sectors.
    /// </summary>
    public enum DRAG_WAY
    {
        CENTER, UP, LEFT, RIGHT, DOWN
    }

    public enum WEATHER_TYPE
    {
        RAIN, SNOW
    }

    /// <summary>
    /// Message kinds that call for a translated text; the lookup of the text itself is done outside
    /// this class.
    /// </summary>
    public enum TRANSLATE_MESSAGE_TYPE
    {
        NETWORK_ERROR, EXIT_USER, DISCONNECT, INPUT_ERROR, PURCHASE_COMPLETE, PURCHASE_FAILED,
        SAVE_COMPLETE, SAVE_FAILED, EMPTY_DATA, LOAD_FAILED, RESTORE_EMPTY
    }

    public enum MESSAGE_TYPE
    {
        NETWORK_ERROR, COUPON_USED, COUPON_NOT_USE, COUPON_COMPLETE
    }

    /// <summary>
    /// Scenes; _initGame starts with MAIN selected.
    /// </summary>
    public enum SCENE_ID
    {
        MAIN,
        GAME
    };

    /// <summary>
    /// Reward slot items; slotItemList holds a sequence of them.
    /// </summary>
    public enum SLOT_ITEM_ID
    {
        COIN_100, COIN_200, COIN_300, COIN_400, COIN_500
    };

    /// <summary>
    /// Per-touch state: whether the slot is in use, whether the gesture counted as horizontal, and
    /// where it began.
    /// </summary>
    public struct TouchInfo
    {
        public bool isUse;
        public bool isLeftRight;
        public Vector2 startPosition;
    }

    /// <summary>
    /// Mutable record of the player's persistent counters, ad timers, attendance values, tickets
    /// and settings. Every property is a plain field accessor with no range checks, so callers must
    /// keep the values sensible, and GameData.playData can replace the whole record at once.
    /// </summary>
    public class PlayData
    {
        private int _totalScore;
        private int _bestScore;
        private int _bestStage;
        private int _bestTailCount;
        private int _coinCount;
        private int _gemCount;
        private int _tutorialCount;
        private int _tutorialButtonCount;
        private int _lowScoreCount;
        private int _lowScoreButtonCount;
        private int _missionLevel;
        private int _missionClearCount;
        private int _bonusTotalCount;
        private int _playCount;
        private float _videoStartTime;
        private float _interstitialStartTime;
        private int _videoPlayCount, _interstitialPlayCount;
        private bool _isInitInterstitial;
        private bool _isUpdatePvpInterstitlal;
        private float _pvpInterstitialStartTime;
        private float _pvpMaxInterstitialTime;
        private int _pvpPlayCount;
        private int _pvpMaxPlayCount;
        private int _attendCount;
        private int _attendSetCount;
        private int _attendDate;
        private int _accessUpdateDate;
        private int _accessDate;
        private int _videoConnectCount;
        private int _videoNoFillCount;
        private int _dashTicket;
        private int _pvpTicket;
        private int _reviewPopupCount;
        private string _playerName;
        private int _pvpWinCount;
        private int _pvpLoseCount;
        private int _promotionIOS;
        private int _promotionUpdateDate;
        private int _slotUpdateDate;

        private MODE_STAGE_ID _selectedStageLevel;

        private GameData.CONTROL_TYPE _controlType;

        /// <summary>
        /// Defaults for a new player: everything is zero or empty except missionLevel 1,
        /// pvpMaxInterstitialTime 120, pvpMaxPlayCount 5, STAGE_1 as the selected stage and button
        /// control. _bestTailCount is not assigned and keeps its field default of 0.
        /// </summary>
        public PlayData()
        {
            _totalScore = 0;
            _bestScore = 0;
            _bestStage = 0;
            _coinCount = 0;
            _gemCount = 0;
            _tutorialCount = 0;
            _lowScoreCount = 0;
            _tutorialButtonCount = 0;
            _lowScoreButtonCount = 0;
            _missionLevel = 1;
            _missionClearCount = 0;
            _bonusTotalCount = 0;
            _playCount = 0;
            _videoStartTime = 0f;
            _interstitialStartTime = 0f;
            _videoPlayCount = 0;
            _interstitialPlayCount = 0;
            _isInitInterstitial = false;
            _isUpdatePvpInterstitlal = false;
            _pvpInterstitialStartTime = 0f;
            _pvpMaxInterstitialTime = 120f;
            _pvpPlayCount = 0;
            _pvpMaxPlayCount = 5;
            _attendCount = 0;
            _attendSetCount = 0;
            _attendDate = 0;
            _accessUpdateDate = 0;
            _accessDate = 0;
            _videoConnectCount = 0;
            _videoNoFillCount = 0;
            _dashTicket = 0;
            _pvpTicket = 0;
            _reviewPopupCount = 0;
            _playerName = String.Empty;
            _pvpWinCount = 0;
            _pvpLoseCount = 0;
            _promotionIOS = 0;
            _promotionUpdateDate = 0;
            _slotUpdateDate = 0;
            _selectedStageLevel = MODE_STAGE_ID.STAGE_1;
            _controlType = GameData.CONTROL_TYPE.BUTTON;
        }

        public int totalScore
        {
            get { return _totalScore; }
            set { _totalScore = value; }
        }

        public int bestScore
        {
            get { return _bestScore; }
            set { _bestScore = value; }
        }

        public int bestStage
        {
            get { return _bestStage; }
            set { _bestStage = value; }
        }

        public int bestTailCount
        {
            get { return _bestTailCount; }
            set { _bestTailCount = value; }
        }

        public int coinCount
        {
            get { return _coinCount; }
            set { _coinCount = value; }
        }

        public int gemCount
        {
            get { return _gemCount; }
            set { _gemCount = value; }
        }

        public int tutorialCount
        {
            get { return _tutorialCount; }
            set { _tutorialCount = value; }
        }

        public int tutorialButtonCount
        {
            get { return _tutorialButtonCount; }
            set { _tutorialButtonCount = value; }
        }

        public int lowScoreCount
        {
            get { return _lowScoreCount; }
            set { _lowScoreCount = value; }
        }

        public int lowScoreButtonCount
        {
            get { return _lowScoreButtonCount; }
            set { _lowScoreButtonCount = value; }
        }

        public int missionLevel
        {
            get { return _missionLevel; }
            set { _missionLevel = value; }
        }

        public int missionClearCount
        {
            get { return _missionClearCount; }
            set { _missionClearCount = value; }
        }

        public int bonusTotalCount
        {
            get { return _bonusTotalCount; }
            set { _bonusTotalCount = value; }
        }

        public int playCount
        {
            get { return _playCount; }
            set { _playCount = value; }
        }

        /// <summary>
        /// Ad and PvP timing values below are floats holding whatever time base their callers
        /// store; nothing in this class converts them.
        /// </summary>
        public float videoStartTime
        {
            get
            {
                return _videoStartTime;
            }
            set
            {
                _videoStartTime = value;
            }
        }

        public float interstitialStartTime
        {
            get
            {
                return _interstitialStartTime;
            }
            set
            {
                _interstitialStartTime = value;
            }
        }

        public int videoPlayCount
        {
            get
            {
                return _videoPlayCount;
            }
            set
            {
                _videoPlayCount = value;
            }
        }

        public int interstitialPlayCount
        {
            get
            {
                return _interstitialPlayCount;
            }
            set
            {
                _interstitialPlayCount = value;
            }
        }

        public bool isInitInterstitial
        {
            get
            {
                return _isInitInterstitial;
            }
            set
            {
                _isInitInterstitial = value;
            }
        }

        /// <summary>
        /// Backed by _isUpdatePvpInterstitlal; the property spelling differs from the field's, but
        /// they are the same value.
        /// </summary>
        public bool isUpdatePvpInterstitial
        {
            get
            {
                return _isUpdatePvpInterstitlal;
            }
            set
            {
                _isUpdatePvpInterstitlal = value;
            }
        }

        public float pvpInterstitialStartTime
        {
            get
            {
                return _pvpInterstitialStartTime;
            }
            set
            {
                _pvpInterstitialStartTime = value;
            }
        }

        public float pvpMaxInterstitialTime
        {
            get
            {
                return _pvpMaxInterstitialTime;
            }
            set
            {
                _pvpMaxInterstitialTime = value;
            }
        }

        public int pvpPlayCount
        {
            get
            {
                return _pvpPlayCount;
            }
            set
            {
                _pvpPlayCount = value;
            }
        }

        public int pvpMaxPlayCount
        {
            get
            {
                return _pvpMaxPlayCount;
            }
            set
            {
                _pvpMaxPlayCount = value;
            }
        }

        public int attendCount
        {
            get
            {
                return _attendCount;
            }
            set
            {
                _attendCount = value;
            }
        }

        public int attendSetCount
        {
            get
            {
                return _attendSetCount;
            }
            set
            {
                _attendSetCount = value;
            }
        }

        public int attendDate
        {
            get
            {
                return _attendDate;
            }
            set
            {
                _attendDate = value;
            }
        }

        public int accessUpdateDate
        {
            get
            {
                return _accessUpdateDate;
            }
            set
            {
                _accessUpdateDate = value;
            }
        }

        public int accessDate
        {
            get
            {
                return _accessDate;
            }
            set
            {
                _accessDate = value;
            }
        }

        public int videoConnectCount
        {
            get
            {
                return _videoConnectCount;
            }
            set
            {
                _videoConnectCount = value;
            }
        }

        public int videoNoFillCount
        {
            get
            {
                return _videoNoFillCount;
            }
            set
            {
                _videoNoFillCount = value;
            }
        }

        public int dashTicket
        {
            get
            {
                return _dashTicket;
            }
            set
            {
                _dashTicket = value;
            }
        }

        public int pvpTicket
        {
            get
            {
                return _pvpTicket;
            }
            set
            {
                _pvpTicket = value;
            }
        }

        public int reviewPopupCount
        {
            get
            {
                return _reviewPopupCount;
            }
            set
            {
                _reviewPopupCount = value;
            }
        }

        public string playerName
        {
            get
            {
                return _playerName;
            }
            set
            {
                _playerName = value;
            }
        }

        public int pvpWinCount
        {
            get
            {
                return _pvpWinCount;
            }
            set
            {
                _pvpWinCount = value;
            }
        }

        public int pvpLoseCount
        {
            get
            {
                return _pvpLoseCount;
            }
            set
            {
                _pvpLoseCount = value;
            }
        }

        public int promotionIOS
        {
            get
            {
                return _promotionIOS;
            }
            set
            {
                _promotionIOS = value;
            }
        }

        public int promotionUpdateDate
        {
            get
            {
                return _promotionUpdateDate;
            }
            set
            {
                _promotionUpdateDate = value;
            }
        }

        /// <summary>
        /// Defaults to STAGE_1; an int conversion of it indexes the stage speed tables.
        /// </summary>
        public MODE_STAGE_ID selectedStageLevel
        {
            get
            {
                return _selectedStageLevel;
            }
            set
            {
                _selectedStageLevel = value;
            }
        }

        public int slotUpdateDate
        {
            get
            {
                return _slotUpdateDate;
            }
            set
            {
                _slotUpdateDate = value;
            }
        }

        public GameData.CONTROL_TYPE controlType
        {
            get { return _controlType; }
            set { _controlType = value; }
        }
    }

    /// <summary>
    /// Live player record, created with defaults and replaced wholesale through the playData
    /// property.
    /// </summary>
    private PlayData _playData = new PlayData();

    /// <summary>
    /// Results of one run, passed to updateMissionScore. score feeds the best and total missions,
    /// nowTailCount feeds tail totals, the combo counters feed COMBO missions and medalType feeds
    /// medal missions.
    /// </summary>
    public class ScoreData
    {
        private int _score;
        private int _tailCount;
        private int _nowTailCount;
        private int _coinCount;

        private int _threeCurve;
        private int _fourCurve;
        private int _fiveCurve;
        private int _sixCurve;
        private int _infiniteCount;
        private int _amazingCount;
        private int _wowCount;
        private int _niceCount;

        private bool _isStageClear;

        private GameData.MEDAL_TYPE _medalType;

        /// <summary>
        /// Starts from the same zero state initData restores, so a fresh object and a reset one
        /// match apart from medalType.
        /// </summary>
        public ScoreData()
        {
            initData();
        }

        public int score
        {
            get { return _score; }
            set { _score = value; }
        }

        public int tailCount
        {
            get { return _tailCount; }
            set { _tailCount = value; }
        }

        public int nowTailCount
        {
            get { return _nowTailCount; }
            set { _nowTailCount = value; }
        }

        public int coinCount
        {
            get { return _coinCount; }
            set { _coinCount = value; }
        }

        public int threeCurve
        {
            get { return _threeCurve; }
            set { _threeCurve = value; }
        }

        public int fourCurve
        {
            get { return _fourCurve; }
            set { _fourCurve = value; }
        }

        public int fiveCurve
        {
            get { return _fiveCurve; }
            set { _fiveCurve = value; }
        }

        public int sixCurve
        {
            get { return _sixCurve; }
            set { _sixCurve = value; }
        }

        public int infiniteCount
        {
            get { return _infiniteCount; }
            set { _infiniteCount = value; }
        }

        public int amazingCount
        {
            get { return _amazingCount; }
            set { _amazingCount = value; }
        }

        public int wowCount
        {
            get { return _wowCount; }
            set { _wowCount = value; }
        }

        public int niceCount
        {
            get { return _niceCount; }
            set { _niceCount = value; }
        }

        public bool isStageClear
        {
            get { return _isStageClear; }
            set { _isStageClear = value; }
        }

        public GameData.MEDAL_TYPE medalType
        {
            get { return _medalType; }
            set { _medalType = value; }
        }

        /// <summary>
        /// Zeroes the run counters and clears isStageClear so the object can be reused for the next
        /// run. _medalType is left alone, so it keeps the last run's value, or bronze (the enum's
        /// first member) on a new object.
        /// </summary>
        public void initData()
        {
            _score = 0;
            _tailCount = 0;
            _nowTailCount = 0;
            _coinCount = 0;
            _threeCurve = 0;
            _fourCurve = 0;
            _fiveCurve = 0;
            _sixCurve = 0;
            _infiniteCount = 0;
            _amazingCount = 0;
            _wowCount = 0;
            _niceCount = 0;
            _isStageClear = false;
        }

    }

    /// <summary>
    /// Progress of a bonus segment: its activity flag, positions, timers and counts. All eight
    /// fields are reset by initInfo.
    /// </summary>
    public class BonusInfo
    {
        private bool _isActive;
        private int _heroPosX;
        private int _nowCoinPosX;
        private int _createCount;
        private float _bonusTime;
        private int _blockCount;
        private bool _isBonusFinish;
        private float _bonusFinishTime;

        /// <summary>
        /// Delegates to initInfo so construction and reset give identical state.
        /// </summary>
        public BonusInfo()
        {
            initInfo();
        }

        public bool isActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        public int heroPosX
        {
            get { return _heroPosX; }
            set { _heroPosX = value; }
        }

        public int nowCoinPosX
        {
            get { return _nowCoinPosX; }
            set { _nowCoinPosX = value; }
        }

        public int createCount
        {
            get { return _createCount; }
            set { _createCount = value; }
        }

        public float bonusTime
        {
            get { return _bonusTime; }
            set { _bonusTime = value; }
        }

        public int blockCount
        {
            get { return _blockCount; }
            set { _blockCount = value; }
        }

        public bool isBonusFinish
        {
            get { return _isBonusFinish; }
            set { _isBonusFinish = value; }
        }

        public float bonusFinishTime
        {
            get { return _bonusFinishTime; }
            set { _bonusFinishTime = value; }
        }

        /// <summary>
        /// Restores the inactive, unfinished state with all positions, counts and times at zero.
        /// </summary>
        public void initInfo()
        {
            _isActive = false;
            _heroPosX = 0;
            _nowCoinPosX = 0;
            _createCount = 0;
            _bonusTime = 0f;
            _blockCount = 0;
            _isBonusFinish = false;
            _bonusFinishTime = 0f;
        }
    }

    /// <summary>
    /// Read-only triple set once in the constructor: a starting block, a block interval and a speed
    /// decrement. The speedInfoList and pvpSpeedInfoList properties hold lists of these.
    /// </summary>
    public class SpeedInfo
    {
        private int _startBlock;
        private int _decreaseBlock;
        private float _decreaseSpeed;

        public SpeedInfo(int startBlock, int decreaseBlock, float decreaseSpeed)
        {
            _startBlock = startBlock;
            _decreaseBlock = decreaseBlock;
            _decreaseSpeed = decreaseSpeed;
        }

        public int startBlock
        {
            get
            {
                return _startBlock;
            }
        }

        public int decreaseBlock
        {
            get
            {
                return _decreaseBlock;
            }
        }

        public float decreaseSpeed
        {
            get
            {
                return _decreaseSpeed;
            }
        }
    }

    /// <summary>
    /// Result of the level walks in getNextTrainLevel and getNextMissionRewardLevel: the reached
    /// level, the experience left over inside that level, and the amount the level needs before the
    /// next one.
    /// </summary>
    public struct LevelInfo
    {
        public int level;
        public int restExp;
        public int maxExp;

        public LevelInfo(int _level, int _restExp, int _maxExp)
        {
            level = _level;
            restExp = _restExp;
            maxExp = _maxExp;
        }
    }

    /// <summary>
    /// Base for catalog entries that carry one display name per language, kept in the order
    /// LanguageManager numbers its languages.
    /// </summary>
    public class NameInfo
    {
        private List<string> _nameTextList = new List<string>();

        public NameInfo()
        {
        }

        /// <summary>
        /// Appends rather than replaces, so a second call adds names after the first set and
        /// language indexes then fall into the combined list.
        /// </summary>
        public void setNameText(params string[] names)
        {
            for (int i = 0; i < names.Length; i++)
            {
                _nameTextList.Add(names[i]);
            }
        }

        /// <summary>
        /// Returns the entry at LanguageManager's current language index. Map and train entries get
        /// eleven names, tail entries one, and an index past the end of the list makes the List
        /// indexer throw ArgumentOutOfRangeException.
        /// </summary>
        public string getNameText()
        {
            return _nameTextList[LanguageManager.getInstance().getLanguageIndex()];
        }
    }

    /// <summary>
    /// Immutable pair naming what to show in an unlock popup: the kind and the id string of the
    /// unlocked content.
    /// </summary>
    public class UnlockPopupInfo
    {
        private UNLOCK_POPUP_TYPE _type;
        private string _contentsID;

        public UnlockPopupInfo(UNLOCK_POPUP_TYPE type, string contentsID)
        {
            _type = type;
            _contentsID = contentsID;
        }

        public UNLOCK_POPUP_TYPE type
        {
            get
            {
                return _type;
            }
        }

        public string contentsID
        {
            get
            {
                return _contentsID;
            }
        }
    }

    /// <summary>
    /// One mission slot decoded from its JSON string by getMissionData. Only nowCount and startTime
    /// have setters; changes to them persist only when they are written back through
    /// updateMissionData.
    /// </summary>
    public class MissionInfo
    {
        private MISSION_TYPE _missionType;
        private int _condition;
        private int _conditionCount;
        private int _nowCount;
        private double _startTime;

        /// <summary>
        /// The arguments follow the JSON keys type, condition, count, now and starttime in that
        /// order.
        /// </summary>
        public MissionInfo(MISSION_TYPE missionType, int condition, int conditionCount, int nowCount, double startTime)
        {
            _missionType = missionType;
            _condition = condition;
            _conditionCount = conditionCount;
            _nowCount = nowCount;
            _startTime = startTime;
        }

        public MISSION_TYPE missionType
        {
            get
            {
                return _missionType;
            }
        }

        /// <summary>
        /// Ordinal of a TRAIN_ID, MAP_ID, MEDAL_TYPE or COMBO_TYPE, depending on missionType; it
        /// stays 0 for TAIL_TOTAL, BONUS_TOTAL and PVP, which have no target item.
        /// </summary>
        public int condition
        {
            get
            {
                return _condition;
            }
        }

        /// <summary>
        /// Target value; the update methods clamp nowCount to it, and checkMissionComplete treats
        /// nowCount &gt;= conditionCount as done.
        /// </summary>
        public int conditionCount
        {
            get
            {
                return _conditionCount;
            }
        }

        public int nowCount
        {
            get
            {
                return _nowCount;
            }
            set
            {
                _nowCount = value;
            }
        }

        /// <summary>
        /// Milliseconds since the Unix epoch, as returned by getCurrentMilliseconds. The update
        /// methods count progress only while it is 0 or while at least getMissionMaxTime(index)
        /// seconds have passed since it.
        /// </summary>
        public double startTime
        {
            get
            {
                return _startTime;
            }
            set
            {
                _startTime = value;
            }
        }
    }

    /// <summary>
    /// Catalog definition of a map. _initMap sets sequence after all entries are added, and
    /// loadMapData switches isActive on for maps the player owns.
    /// </summary>
    public class MapInfo : NameInfo
    {
        private MAP_ID _mapID;
        private int _sequence;
        private int _cellMax;
        private int _maxExp;
        private int _price;
        private MAP_MISSION _missionType;
        private bool _isActive;

        /// <summary>
        /// isActive starts true; _initMap turns it off for snack and swamp right after
        /// construction.
        /// </summary>
        public MapInfo(MAP_ID mapID, int cellMax, int maxExp, int price, MAP_MISSION missionType)
        {
            _mapID = mapID;
            _cellMax = cellMax;
            _maxExp = maxExp;
            _price = price;
            _missionType = missionType;
            _isActive = true;
        }

        public MAP_ID mapID
        {
            get
            {
                return _mapID;
            }
        }

        public int sequence
        {
            get
            {
                return _sequence;
            }
            set
            {
                _sequence = value;
            }
        }

        public int cellMax
        {
            get
            {
                return _cellMax;
            }
        }

        /// <summary>
        /// Total-score threshold: getRandomMap only picks maps whose maxExp is at or below
        /// playData.totalScore. For the ATTEND and COIN maps this slot holds small counts instead.
        /// </summary>
        public int maxExp
        {
            get
            {
                return _maxExp;
            }
        }

        public int price
        {
            get
            {
                return _price;
            }
        }

        public MAP_MISSION missionType
        {
            get
            {
                return _missionType;
            }
        }

        public bool isActive
        {
            get
            {
                return _isActive;
            }
            set
            {
                _isActive = value;
            }
        }
    }

    /// <summary>
    /// Catalog definition of a train: price, unlock rule and optional extras. sequence is numbered
    /// by _initTrain, and isActive is forced true by loadTrainData for owned trains.
    /// </summary>
    public class TrainInfo : NameInfo
    {
        private TRAIN_ID _trainID;
        private string _name;
        private int _sequence;

        private bool _isActive;

        private CURRENCY_TYPE _currencyType;
        private int _price;
        private CHARACTER_MISSION _missionType;
        private int _condition;
        private int _maxGear;
        private int _sale;
        private CHARACTER_SPECIAL? _special;

        /// <summary>
        /// sale defaults to 0 and special to null; only sushi and cat pass a sale value of 50.
        /// isActive starts true, and _initTrain turns it off for cupcake, crocodile and update.
        /// </summary>
        public TrainInfo(TRAIN_ID trainID, string name, CURRENCY_TYPE currencyType, int price, CHARACTER_MISSION missionType, int condition, int maxGear, int sale = 0, CHARACTER_SPECIAL? special = null)
        {
            _trainID = trainID;
            _name = name;
            _currencyType = currencyType;
            _price = price;
            _missionType = missionType;
            _condition = condition;
            _maxGear = maxGear;
            _sale = sale;
            _special = special;

            _isActive = true;
        }

        public TRAIN_ID trainID
        {
            get
            {
                return _trainID;
            }
        }

        public string name
        {
            get
            {
                return _name;
            }
        }

        public CURRENCY_TYPE currencyType
        {
            get
            {
                return _currencyType;
            }
        }

        public int price
        {
            get
            {
                return _price;
            }
        }

        public CHARACTER_MISSION missionType
        {
            get
            {
                return _missionType;
            }
        }

        /// <summary>
        /// Threshold checked by getIsUnlockTrain: best score for BEST, and the summed stage values
        /// from getStageModeStar for STAGE_MODE.
        /// </summary>
        public int condition
        {
            get
            {
                return _condition;
            }
        }

        public int maxGear
        {
            get
            {
                return _maxGear;
            }
        }

        public CHARACTER_SPECIAL? special
        {
            get
            {
                return _special;
            }
        }

        public int sale
        {
            get
            {
                return _sale;
            }
        }

        public int sequence
        {
            get
            {
                return _sequence;
            }
            set
            {
                _sequence = value;
            }
        }

        public bool isActive
        {
            get
            {
                return _isActive;
            }
            set
            {
                _isActive = value;
            }
        }
    }

    /// <summary>
    /// Player state for one map, as saved under the JSON keys isget, exp, active, best and total.
    /// updateMapData keeps this object and its JSON string in step.
    /// </summary>
    public class MapData
    {
        private bool _isGet;
        private int _exp;
        private int _best;
        private int _total;
        private bool _isActive;

        public MapData(bool isGet, int exp, bool isActive, int best, int total)
        {
            _isGet = isGet;
            _exp = exp;
            _isActive = isActive;
            _best = best;
            _total = total;
        }

        public bool isGet
        {
            get { return _isGet; }
            set { _isGet = value; }
        }

        public int exp
        {
            get { return _exp; }
            set { _exp = value; }
        }

        public int best
        {
            get { return _best; }
            set { _best = value; }
        }

        public int total
        {
            get { return _total; }
            set { _total = value; }
        }

        public bool isActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }
    }

    /// <summary>
    /// Player state for one train, as saved under the JSON keys isget, exp, active, select and
    /// best. selectedSequence is 0-based and matches getSelectTail, which adds one to reach
    /// TailInfo.sequence.
    /// </summary>
    public class TrainData
    {
        private bool _isGet;
        private int _exp;
        private bool _isActive;
        private int _selectedSequence;
        private int _bestScore;

        public TrainData(bool isGet, int exp, bool isActive, int selectedSequence, int bestScore)
        {
            _isGet = isGet;
            _exp = exp;
            _isActive = isActive;
            _selectedSequence = selectedSequence;
            _bestScore = bestScore;
        }

        public bool isGet
        {
            get { return _isGet; }
            set { _isGet = value; }
        }

        public int exp
        {
            get { return _exp; }
            set { _exp = value; }
        }

        public bool isActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        public int selectedSequence
        {
            get { return _selectedSequence; }
            set { _selectedSequence = value; }
        }

        public int bestScore
        {
            get
            {
                return _bestScore;
            }
            set
            {
                _bestScore = value;
            }
        }

        /// <summary>
        /// Converts the stored experience into a level through the shared table in
        /// getNextTrainLevel, so it depends on the singleton instance.
        /// </summary>
        public LevelInfo getTrainLevel()
        {
            return GameData.getInstance().getNextTrainLevel(_exp);
        }
    }

    /// <summary>
    /// Player state for one tail. Its isActive flag serves as ownership: getTailAmount counts it,
    /// and unlockTrain sets it for a train's first tail.
    /// </summary>
    public class TailData
    {
        private bool _isActive;

        public TailData(bool isActive)
        {
            _isActive = isActive;
        }

        public bool isActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }
    }

    /// <summary>
    /// Catalog definition of a tail belonging to one train. Its sequence runs from 1 to 3 within
    /// that train, and the entry with sequence 1 is the one unlockTrain grants.
    /// </summary>
    public class TailInfo : NameInfo
    {
        private TRAIN_ID _trainID;
        private TAIL_ID _tailID;
        private CURRENCY_TYPE _currencyType;
        private int _price;
        private int _sequence;
        private int _unlockLevel;

        public TailInfo(TRAIN_ID trainID, TAIL_ID tailID, CURRENCY_TYPE currencyType, int price, int sequence, int unlockLevel)
        {
            _trainID = trainID;
            _tailID = tailID;
            _currencyType = currencyType;
            _price = price;
            _sequence = sequence;
            _unlockLevel = unlockLevel;
        }

        public TRAIN_ID trainID
        {
            get
            {
                return _trainID;
            }
        }

        public TAIL_ID tailID
        {
            get
            {
                return _tailID;
            }
        }

        public CURRENCY_TYPE currencyType
        {
            get
            {
                return _currencyType;
            }
        }

        public int price
        {
            get
            {
                return _price;
            }
        }

        public int unlockLevel
        {
            get
            {
                return _unlockLevel;
            }
        }

        /// <summary>
        /// 1-based position within the train; getSelectTail matches it against a 0-based selection
        /// plus one.
        /// </summary>
        public int sequence
        {
            get
            {
                return _sequence;
            }
        }
    }

    /// <summary>
    /// Piece of a composed block: a direction, an asset file name and an optional background flag
    /// and offset, which default to false and 0.
    /// </summary>
    public class CombineBlockInfo
    {
        public BLOCK_WAY blockWay;
        public string fileName;
        public bool isBg;
        public float posX;
        public float posY;

        public CombineBlockInfo(BLOCK_WAY _blockWay, string _fileName, bool _isBg = false, float _posX = 0, float _posY = 0)
        {
            blockWay = _blockWay;
            fileName = _fileName;
            isBg = _isBg;
            posX = _posX;
            posY = _posY;
        }
    }

    /// <summary>
    /// Sound and vibration settings: BGM and sound start on, vibration off.
    /// </summary>
    public class ConfigInfo
    {
        public bool isOnBGM;
        public bool isOnSound;
        public bool isOnVibrator;

        public ConfigInfo()
        {
            isOnBGM = true;
            isOnSound = true;
            isOnVibrator = false;
        }
    }

    private ConfigInfo _configInfo = new ConfigInfo();

    public enum CHARACTER_SPECIAL
    {
        DASH
    };

    /// <summary>
    /// Scale factor the block and background sizes below derive from.
    /// </summary>
    public static readonly float RATIO_X = 4f;
    public static readonly float RATIO_Y = 4f;

    /// <summary>
    /// Static initializers run in textual order, so RATIO_X must stay declared above these four.
    /// With RATIO_X at 4 each size is 1.2 * (4 / 4) = 1.2, and all four scale with RATIO_X,
    /// including the heights.
    /// </summary>
    public static readonly float BLOCK_WIDTH = 1.2f * (RATIO_X / 4f);
    public static readonly float BLOCK_HEIGHT = 1.2f * (RATIO_X / 4f);
    public static readonly float BG_WIDTH = 1.2f * (RATIO_X / 4f);
    public static readonly float BG_HEIGHT = 1.2f * (RATIO_X / 4f);


    /// <summary>
    /// Flag per ONOFF_ID. A key that was never stored is absent, so reading it through the indexer
    /// throws KeyNotFoundException rather than returning false.
    /// </summary>
    private Dictionary<ONOFF_ID, bool> _onOffDic = new Dictionary<ONOFF_ID, bool>();
    /// <summary>
    /// Serialized JSON for each train, tail and map, keyed by enum name. The update methods rewrite
    /// one entry and pass the whole dictionary to SaveData; loadMapData and its siblings fill only
    /// the object dictionaries, not these.
    /// </summary>
    private Dictionary<string, string> _trainStringDataDic = new Dictionary<string, string>();
    private Dictionary<string, string> _tailStringDataDic = new Dictionary<string, string>();
    private Dictionary<string, string> _mapStringDataDic = new Dictionary<string, string>();
    /// <summary>
    /// Mission slots as JSON strings with the keys type, condition, count, now and starttime. The
    /// list index is the slot number, and setMissionData(int) assumes slots 0, 1 and 2 exist.
    /// </summary>
    private List<string> _missionStringDataList = new List<string>();

    /// <summary>
    /// Player progress objects keyed by enum name, filled by the load methods and kept current by
    /// the update methods.
    /// </summary>
    private Dictionary<string, TrainData> _trainDataDic = new Dictionary<string, TrainData>();
    private Dictionary<string, TailData> _tailDataDic = new Dictionary<string, TailData>();
    private Dictionary<string, MapData> _mapDataDic = new Dictionary<string, MapData>();

    /// <summary>
    /// Static catalogs keyed by enum name, built once by _initGame. Only their isActive and
    /// sequence values change afterwards.
    /// </summary>
    private Dictionary<string, TrainInfo> _trainInfoDic = new Dictionary<string, TrainInfo>();
    private Dictionary<string, TailInfo> _tailInfoDic = new Dictionary<string, TailInfo>();
    private Dictionary<string, MapInfo> _mapInfoDic = new Dictionary<string, MapInfo>();

    /// <summary>
    /// Value per stage; getStageModeStar sums these values.
    /// </summary>
    private Dictionary<MODE_STAGE_ID, int> _stageModeLevelDic = new Dictionary<MODE_STAGE_ID, int>();

    private Dictionary<MISSION_TYPE, List<MissionInfo>> _missionInfoDic = new Dictionary<MISSION_TYPE, List<MissionInfo>>();

    private List<SLOT_ITEM_ID> _slotItemList = new List<SLOT_ITEM_ID>();

    private List<BLOCK_TYPE> _underLayerList = new List<BLOCK_TYPE>();
    private List<POPUP_TYPE> _popupTypeList = new List<POPUP_TYPE>();

    private bool _isStartGame;
    private bool _isPause;

    /// <summary>
    /// Set once by setMainGame; updateCoinCount, updateGemCount and checkMissionComplete call
    /// through it, so it must be registered before they run.
    /// </summary>
    private IMainGame _mainGame;

    private SCENE_ID _selectedScene;
    private MAP_ID _selectedMap;
    private MAP_ID _beforeSelectedMap;
    private TRAIN_ID _selectedTrain;
    private MODE_ID _selectedMode;
    private TAIL_ID _selectedTail;

    public int MAX_ATTEND_SET = 2;
    public int MAX_BONUS_TAIL = 80;
    public int UNLOCK_STAGE_MODE = 50;

    private bool _isChangeControl;
    /// <summary>
    /// Price per in-app item, filled in the constructor and replaceable through the priceDic
    /// property.
    /// </summary>
    private Dictionary<INAPP_ID, int> _priceDic;
    private string _uuid;

    private MENU_TYPE _menuType;

    private bool _isLoginGPGS;

    /// <summary>
    /// Callback stored by showVideoAds and invoked by completeShowVideoAds with the outcome.
    /// </summary>
    private Action<bool> _completeVideoAds;
    private Action<bool> _isLoadVideo;

    public int DASH_COIN_PRICE = 200;
    public int POWER_DASH_COIN_PRICE = 600;

    public int RESULT_VIDEO_GEM_REWARD = 10;
    public int RESULT_VIDEO_COIN_REWARD = 200;

    public int CONTINUE_PRICE = 500;

    private List<UnlockPopupInfo> _unlockPopupInfoList = new List<UnlockPopupInfo>();

    private List<SpeedInfo> _speedInfoList = new List<SpeedInfo>() ;

    private List<SpeedInfo> _pvpSpeedInfoList = new List<SpeedInfo>();

    private INAPP_ID _selectedInAppID;

    private Action _completePurchaseItem;

    /// <summary>
    /// Time.time of the last banner refresh, 0 until the first one; checkRefreshBanner measures
    /// against it.
    /// </summary>
    private float _bannerRefreshTime;

    public float MIN_ADS_TIME = 2f;
    public float DEFAULT_ADS_COUNT = 5f;

    private MODE_ID _previousSelectMode;

    private bool _isActiveGPGSProcess;

    private bool _isInstallInfiniteStaircase;

    private int _tapPromotionIcon;

    public int ITEM_DASH_TICKET_1 = 40;
    public int ITEM_DASH_TICKET_2 = 120;
    public int ITEM_DASH_TICKET_3 = 300;

    public int ITEM_COIN_1 = 2400;
    public int ITEM_COIN_2 = 6600;
    public int ITEM_COIN_3 = 14400;

    private int _slotRewardCount;
    /// <summary>
    /// A long so it can hold a millisecond timestamp such as the ones getCurrentTime returns.
    /// </summary>
    private long _startTimeSlot;

    private PVP_TYPE _pvpType;

    private Action<bool> _isCompleteGPGSLogin;

    public enum PVP_TYPE
    {
        REALTIME, TURNBASE
    }

    /// <summary>
    /// Runs during static initialization of _gameData. It fills the price table and then builds the
    /// catalogs, so the catalogs exist before getInstance first returns.
    /// </summary>
    public GameData()
    {
        Debug.Log("INIT GAME DATA");
        _priceDic = new Dictionary<INAPP_ID, int>();
        _priceDic[INAPP_ID.GEM_1] = 2200;
        _priceDic[INAPP_ID.GEM_2] = 5500;
        _priceDic[INAPP_ID.GEM_3] = 11000;
        _priceDic[INAPP_ID.DASH_TICKET_1] = 2200;
        _priceDic[INAPP_ID.DASH_TICKET_2] = 5500;
        _priceDic[INAPP_ID.DASH_TICKET_3] = 11000;
        _priceDic[INAPP_ID.COIN_1] = 2200;
        _priceDic[INAPP_ID.COIN_2] = 5500;
        _priceDic[INAPP_ID.COIN_3] = 11000;
        _priceDic[INAPP_ID.GENIE] = 2200;

        // Builds the map, train and tail catalogs and sets the default scene, train and tail.
        _initGame();
    }

    public bool isPause
    {
        get { return _isPause; }
        set { _isPause = value; }
    }

    public bool isStartGame
    {
        get { return _isStartGame; }
        set { _isStartGame = value; }
    }

    public List<BLOCK_TYPE> underLayerList
    {
        get { return _underLayerList; }
        set { _underLayerList = value; }
    }

    public List<POPUP_TYPE> popupTypeList
    {
        get { return _popupTypeList; }
        set { _popupTypeList = value; }
    }

    public ConfigInfo configInfo
    {
        get { return _configInfo; }
        set { _configInfo = value; }
    }

    public Dictionary<ONOFF_ID, bool> onOffDic
    {
        get { return _onOffDic; }
        set { _onOffDic = value; }
    }

    /// <summary>
    /// Getter only: callers can edit the catalog dictionary but cannot replace it, unlike the
    /// string dictionaries, which have setters.
    /// </summary>
    public Dictionary<string, TrainInfo> trainInfoDic
    {
        get { return _trainInfoDic; }
    }

    public Dictionary<string, string> trainStringDic
    {
        get { return _trainStringDataDic; }
        set { _trainStringDataDic = value; }
    }

    public Dictionary<string, string> tailStringDic
    {
        get { return _tailStringDataDic; }
        set { _tailStringDataDic = value; }
    }

    public List<string> missionStringDataList
    {
        get { return _missionStringDataList; }
        set { _missionStringDataList = value; }
    }

    public Dictionary<string, MapInfo> mapInfoDic
    {
        get { return _mapInfoDic; }
    }

    public Dictionary<MODE_STAGE_ID, int> stageModeLevelDic
    {
        get
        {
            return _stageModeLevelDic;
        }
        set
        {
            _stageModeLevelDic = value;
        }
    }

    /// <summary>
    /// The setter swaps the entire PlayData object; anything holding the old reference keeps
    /// reading the old values.
    /// </summary>
    public PlayData playData
    {
        get
        {
            return _playData;
        }
        set
        {
            _playData = value;
        }
    }

    public List<UnlockPopupInfo> unlockPopupInfoList
    {
        get
        {
            return _unlockPopupInfoList;
        }
        set
        {
            _unlockPopupInfoList = value;
        }
    }

    public List<SpeedInfo> speedInfoList
    {
        get
        {
            return _speedInfoList;
        }
        set
        {
            _speedInfoList = value;
        }
    }

    public List<SpeedInfo> pvpSpeedInfoList
    {
        get
        {
            return _pvpSpeedInfoList;
        }
        set
        {
            _pvpSpeedInfoList = value;
        }
    }

    public Dictionary<string, string> mapStringDic
    {
        get { return _mapStringDataDic; }
        set { _mapStringDataDic = value; }
    }

    public Dictionary<string, TailInfo> tailInfoDic
    {
        get { return _tailInfoDic; }
    }

    public Dictionary<MISSION_TYPE, List<MissionInfo>> missionInfoDic
    {
        get { return _missionInfoDic; }
    }

    public List<SLOT_ITEM_ID> slotItemList
    {
        get { return _slotItemList; }
        set { _slotItemList = value; }
    }

    public SCENE_ID selectedScene
    {
        get
        {
            return _selectedScene;
        }
        set
        {
            _selectedScene = value;
        }
    }

    public MAP_ID selectedMap
    {
        get
        {
            return _selectedMap;
        }
        set
        {
            _selectedMap = value;
        }
    }

    public MAP_ID beforeSelectedMap
    {
        get
        {
            return _beforeSelectedMap;
        }
        set
        {
            _beforeSelectedMap = value;
        }
    }

    public TRAIN_ID selectedTrain
    {
        get
        {
            return _selectedTrain;
        }
        set
        {
            _selectedTrain = value;
        }
    }

    public MODE_ID selectedMode
    {
        get
        {
            return _selectedMode;
        }
        set
        {
            _selectedMode = value;
        }
    }

    public TAIL_ID selectedTail
    {
        get
        {
            return _selectedTail;
        }
        set
        {
            _selectedTail = value;
        }
    }

    public bool isChangeControl
    {
        get
        {
            return _isChangeControl;
        }
        set
        {
            _isChangeControl = value;
        }
    }

    public MENU_TYPE menuType
    {
        get
        {
            return _menuType;
        }
        set
        {
            _menuType = value;
        }
    }

    public Dictionary<INAPP_ID, int> priceDic
    {
        get
        {
            return _priceDic;
        }
        set
        {
            _priceDic = value;
        }
    }

    public string uuid
    {
        get
        {
            return _uuid;
        }
        set
        {
            _uuid = value;
        }
    }

    public bool isLoginGPGS
    {
        get
        {
            return _isLoginGPGS;
        }
        set
        {
            _isLoginGPGS = value;
        }
    }

    /// <summary>
    /// Assigned by showVideoAds as well; the last assignment wins when completeShowVideoAds runs.
    /// </summary>
    public Action<bool> completeVideoAds
    {
        get
        {
            return _completeVideoAds;
        }
        set
        {
            _completeVideoAds = value;
        }
    }

    public Action<bool> isLoadVideo
    {
        get
        {
            return _isLoadVideo;
        }
        set
        {
            _isLoadVideo = value;
        }
    }

    public INAPP_ID selectedInAppID
    {
        get
        {
            return _selectedInAppID;
        }
        set
        {
            _selectedInAppID = value;
        }
    }

    public Action completePurchaseItem
    {
        get
        {
            return _completePurchaseItem;
        }
        set
        {
            _completePurchaseItem = value;
        }
    }

    public float bannerRefreshTime
    {
        get
        {
            return _bannerRefreshTime;
        }
        set
        {
            _bannerRefreshTime = value;
        }
    }

    public MODE_ID previousSelectMode
    {
        get
        {
            return _previousSelectMode;
        }
        set
        {
            _previousSelectMode = value;
        }
    }

    public bool isActiveGPGSProcess
    {
        get
        {
            return _isActiveGPGSProcess;
        }
        set
        {
            _isActiveGPGSProcess = value;
        }
    }

    public bool isInstallInfiniteStaircase
    {
        get
        {
            return _isInstallInfiniteStaircase;
        }
        set
        {
            _isInstallInfiniteStaircase = value;
        }
    }

    public int tapPromotionIcon
    {
        get
        {
            return _tapPromotionIcon;
        }
        set
        {
            _tapPromotionIcon = value;
        }
    }

    public int slotRewardCount
    {
        get
        {
            return _slotRewardCount;
        }
        set
        {
            _slotRewardCount = value;
        }
    }

    public long startTimeSlot
    {
        get { return _startTimeSlot; }
        set { _startTimeSlot = value; }
    }

    public PVP_TYPE pvpType
    {
        get
        {
            return _pvpType;
        }
        set
        {
            _pvpType = value;
        }
    }

    public Action<bool> isCompleteGPGSLogin
    {
        get
        {
            return _isCompleteGPGSLogin;
        }
        set
        {
            _isCompleteGPGSLogin = value;
        }
    }

    /// <summary>
    /// Built by the static field initializer, which runs the constructor and therefore _initGame
    /// before the first getInstance call returns.
    /// </summary>
    private static GameData _gameData = new GameData();

    /// <summary>
    /// Returns the statically created instance.
    /// </summary>
    public static GameData getInstance()
    {
        return _gameData;
    }

    /// <summary>
    /// Fills _mapInfoDic with every map except bonus, with eleven localized names each, then
    /// numbers them.
    /// </summary>
    private void _initMap()
    {
        // MapInfo arguments are the id, cellMax, maxExp, price and unlock rule. Grassland's maxExp
        // of 0 keeps it eligible for getRandomMap at any non-negative total score, so that pick
        // always has at least one candidate.
        _mapInfoDic[MAP_ID.grassland.ToString()] = new MapInfo(MAP_ID.grassland, 8, 0, 500, MAP_MISSION.TOTAL);
        _mapInfoDic[MAP_ID.grassland.ToString()].setNameText(
            "초원", "Prairie", "草原", "草原", "草原", "Prairie", "Prateria", "Прерия", "Prärie", "Pradera", "Pradaria");

        _mapInfoDic[MAP_ID.desert.ToString()] = new MapInfo(MAP_ID.desert, 7, 5000, 5000, MAP_MISSION.TOTAL);
        _mapInfoDic[MAP_ID.desert.ToString()].setNameText(
            "사막", "Desert", "砂漠", "沙漠", "沙漠", "Désert", "Deserto", "Пустыня", "Wüste", "Desierto", "Sobremesa");

        _mapInfoDic[MAP_ID.lake.ToString()] = new MapInfo(MAP_ID.lake, 8, 10000, 10000, MAP_MISSION.TOTAL);
        _mapInfoDic[MAP_ID.lake.ToString()].setNameText(
            "호수", "Lake", "湖", "湖泊", "湖水", "Lac", "Lago", "Озеро", "See", "Lago", "Lago");

        _mapInfoDic[MAP_ID.snow.ToString()] = new MapInfo(MAP_ID.snow, 7, 20000, 20000, MAP_MISSION.TOTAL);
        _mapInfoDic[MAP_ID.snow.ToString()].setNameText(
            "빙하", "Glacier", "氷河", "冰河", "冰河", "Glacier", "Ghiacciaio", "Ледник", "Gletscher", "Glaciar", "Glaciar");

        _mapInfoDic[MAP_ID.cemetery.ToString()] = new MapInfo(MAP_ID.cemetery, 10, 40000, 50000, MAP_MISSION.TOTAL);
        _mapInfoDic[MAP_ID.cemetery.ToString()].setNameText(
            "공동묘지", "Cemetery", "霊園", "公墓", " 公墓", "Cimetière", "Cometa", "Кометный", "Kometenhaft", "Cometas", "Cometário");

        _mapInfoDic[MAP_ID.space.ToString()] = new MapInfo(MAP_ID.space, 10, 70000, 100000, MAP_MISSION.TOTAL);
        _mapInfoDic[MAP_ID.space.ToString()].setNameText(
            "우주도시", "Space City", "宇宙都市", "太空城市", "太空城市", "Ville spatiale", "Città spaziale", "Космический город",
            "Weltraumstadt", "Ciudad espacial", "Espaço urbano");

        _mapInfoDic[MAP_ID.lava.ToString()] = new MapInfo(MAP_ID.lava, 10, 100000, 15000, MAP_MISSION.TOTAL);
        _mapInfoDic[MAP_ID.lava.ToString()].setNameText(
            "용암", "Lava", "溶岩", "熔岩", "熔岩", "Lave", "Lava", "Лава", "Lava", "Lava", "Lava");
        
        _mapInfoDic[MAP_ID.seabed.ToString()] = new MapInfo(MAP_ID.seabed, 11, 150000, 20000, MAP_MISSION.TOTAL);
        _mapInfoDic[MAP_ID.seabed.ToString()].setNameText(
            "해저", "Seabed", "海底", "海床", "海床", "Fond marin", "Fondale marino", "Океанское дно", "Ozeanboden",
            "Relieve oceánico", "Relevo oceânico");
        
        // Snack and swamp use ATTEND and start inactive in the catalog. loadMapData turns a
        // catalog entry back on once the player's MapData marks it as owned.
        _mapInfoDic[MAP_ID.snack.ToString()] = new MapInfo(MAP_ID.snack, 10, 7, 15000, MAP_MISSION.ATTEND);
        _mapInfoDic[MAP_ID.snack.ToString()].setNameText(
            "과자나라", "Cookie Land", "お菓子の国", "饼干王国", "餅乾王國", "Pays des biscuits", "Terra dei dolcetti",
            "Земля печенья", "Keksland", "Tierra de las galletas", "Terra do biscoito");
        _mapInfoDic[MAP_ID.snack.ToString()].isActive = false;

        _mapInfoDic[MAP_ID.swamp.ToString()] = new MapInfo(MAP_ID.swamp, 11, 7, 150000, MAP_MISSION.ATTEND);
        _mapInfoDic[MAP_ID.swamp.ToString()].setNameText(
            "늪", "Swamp", "沼地", "沼泽", "沼澤", "Marais", "Palude", "Болото", "Sumpf", "Pantano", "Pântano");
        _mapInfoDic[MAP_ID.swamp.ToString()].isActive = false;

        // Factory and sky use COIN; their maxExp slot holds 1, which getRandomMap still reads as a
        // total-score threshold.
        _mapInfoDic[MAP_ID.factory.ToString()] = new MapInfo(MAP_ID.factory, 12, 1, 10000, MAP_MISSION.COIN);
        _mapInfoDic[MAP_ID.factory.ToString()].setNameText(
            "공장", "Factory", "工場", "工厂", "工廠", "Usine", "fabbrica", "завод", "Fabrik", "Fábrica", "Fábrica");

        _mapInfoDic[MAP_ID.sky.ToString()] = new MapInfo(MAP_ID.sky, 10, 1, 15000, MAP_MISSION.COIN);
        _mapInfoDic[MAP_ID.sky.ToString()].setNameText(
            "하늘", "Sky", "空", "天空", "天空", "Ciel", "Cielo", "Небо", "Himmel", "Cielo", "Céu");

        // Numbers the entries 1, 2, 3 and so on in the dictionary's enumeration order, not by
        // MAP_ID ordinal; the entries above are added in a different order from the enum, since
        // space comes before snack. getNextMapSequence and getMapIDWithSequence rely on these
        // numbers.
        int sequence = 1;

        foreach(KeyValuePair<string, MapInfo> pair in _mapInfoDic)
        {
            _mapInfoDic[pair.Key].sequence = sequence;
            sequence++;
        }
    }

    /// <summary>
    /// Fills _trainInfoDic with all 24 trains other than max, with eleven localized names each,
    /// then numbers them the same way _initMap does.
    /// </summary>
    private void _initTrain()
    {
        // TrainInfo arguments are the id, name, currency, price, unlock rule, its condition,
        // maxGear and then the optional sale and special. The locomotive's BEST condition is a
        // best score of 100.
        _trainInfoDic[TRAIN_ID.locomotive.ToString()] = new TrainInfo(TRAIN_ID.locomotive, "locomotive", CURRENCY_TYPE.COIN, 0, CHARACTER_MISSION.BEST, 100, 1);
        _trainInfoDic[TRAIN_ID.locomotive.ToString()].setNameText(
            "기관차", "Locomotive", "機関車", "火车", "機關車", "Locomotive", "Locomotiva", "Локомотив", "Lokomotive", "Locomotora", "Locomotiva");

        // STAGE_MODE trains compare the summed stage values from getStageModeStar with their
        // condition: 20 here and 70 for hstrain.
        _trainInfoDic[TRAIN_ID.business.ToString()] = new TrainInfo(TRAIN_ID.business, "business", CURRENCY_TYPE.COIN, 8000, CHARACTER_MISSION.STAGE_MODE, 20, 3);
        _trainInfoDic[TRAIN_ID.business.ToString()].setNameText(
            "비지니스맨", "Businessman", "ビジネスマン", "白领", "白領", "Homme d'affa dires", "Uomo d'affari", "Бизнесмен",
            "Geschäftsmann/-frau", "Hombre de negocios", "Empresário");

        _trainInfoDic[TRAIN_ID.hstrain.ToString()] = new TrainInfo(TRAIN_ID.hstrain, "hstrain", CURRENCY_TYPE.COIN, 9000, CHARACTER_MISSION.STAGE_MODE, 70, 5);
        _trainInfoDic[TRAIN_ID.hstrain.ToString()].setNameText(
            "고속열차", "High-speed Train", "高速鉄道", "高速列车", "高速列車", "Train à grande vitesse","Treno ad alta velocità",
            "Высокоскоростной поезд", "Hochgeschwindigkeitszug", "Tren de alta velocidad", "Trem de alta velocidade");

        _trainInfoDic[TRAIN_ID.subway.ToString()] = new TrainInfo(TRAIN_ID.subway, "subway", CURRENCY_TYPE.COIN, 2000, CHARACTER_MISSION.BEST, 150, 2);
        _trainInfoDic[TRAIN_ID.subway.ToString()].setNameText(
            "지하철", "Subway", "地下鉄", "地铁", "捷運", "Métro", "Metropolitana", "Метро", "U-Bahn", "Metro", "Metrô");

        _trainInfoDic[TRAIN_ID.roller.ToString()] = new TrainInfo(TRAIN_ID.roller, "roller", CURRENCY_TYPE.COIN, 3000, CHARACTER_MISSION.BEST, 300, 3);
        _trainInfoDic[TRAIN_ID.roller.ToString()].setNameText(
            "롤러코스터", "Roller Coaster", "ローラーコースター", "过山车", "雲霄飛車", "Grand huit", "Montagne Russe",
            "Американские гонки", "Achterbahn", "Montaña rusa", "Montanha russa");

        _trainInfoDic[TRAIN_ID.shark.ToString()] = new TrainInfo(TRAIN_ID.shark, "shark", CURRENCY_TYPE.COIN, 3000, CHARACTER_MISSION.BEST, 400, 4);
        _trainInfoDic[TRAIN_ID.shark.ToString()].setNameText(
            "상어", "Shark", "サメ", "鲨鱼", "鯊魚", "Requin", "Squalo", "Акула", "Hai", "Tiburón", "Tubarão");

        _trainInfoDic[TRAIN_ID.pirate.ToString()] = new TrainInfo(TRAIN_ID.pirate, "pirate", CURRENCY_TYPE.COIN, 4000, CHARACTER_MISSION.BEST, 500, 5);
        _trainInfoDic[TRAIN_ID.pirate.ToString()].setNameText(
            "해적", "Pirate", "海賊", "海盗", "海盜", "Pirate", "Pirata", "Пират", "Pirat", "Pirata", "Pirata");

        _trainInfoDic[TRAIN_ID.space.ToString()] = new TrainInfo(TRAIN_ID.space, "space", CURRENCY_TYPE.COIN, 4000, CHARACTER_MISSION.BEST, 700, 5);
        _trainInfoDic[TRAIN_ID.space.ToString()].setNameText(
            "우주선", "Spaceship", "宇宙船", "宇宙飞船", "宇宙船", "Vaisseau", "Navicella Spaziale", "Космический корабль", "Raumschiff",
            "Nave espacial", "Nave espacial");

        _trainInfoDic[TRAIN_ID.knight.ToString()] = new TrainInfo(TRAIN_ID.knight, "knight", CURRENCY_TYPE.COIN, 5000, CHARACTER_MISSION.BEST, 1000, 5);
        _trainInfoDic[TRAIN_ID.knight.ToString()].setNameText(
            "기사", "Knight", "騎士", "骑士", "騎士", "Chevalier", "Cavaliere", "Рыцарь", "Ritter", "Caballero", "Cavaleiro");

        // Sushi and cat are the only trains given a sale value, 50; the COIN rule with condition 0
        // is not evaluated by getIsUnlockTrain.
        _trainInfoDic[TRAIN_ID.sushi.ToString()] = new TrainInfo(TRAIN_ID.sushi, "sushi", CURRENCY_TYPE.COIN, 2000, CHARACTER_MISSION.COIN, 0, 2, 50);
        _trainInfoDic[TRAIN_ID.sushi.ToString()].setNameText(
            "초밥", "Sushi", "寿司", "寿司", "壽司", "Sushi", "Sushi", "Суши", "Sushi", "Sushi", "Sushi");

        _trainInfoDic[TRAIN_ID.cat.ToString()] = new TrainInfo(TRAIN_ID.cat, "cat", CURRENCY_TYPE.COIN, 3000, CHARACTER_MISSION.COIN, 0, 3, 50);
        _trainInfoDic[TRAIN_ID.cat.ToString()].setNameText(
            "고양이", "Cat", "ネコ", "猫", "貓", "Chat", "Gatto", "Кот", "Katze", "Gato", "Gato");

        _trainInfoDic[TRAIN_ID.chicken.ToString()] = new TrainInfo(TRAIN_ID.chicken, "chicken", CURRENCY_TYPE.COIN, 4000, CHARACTER_MISSION.COIN, 0, 4);
        _trainInfoDic[TRAIN_ID.chicken.ToString()].setNameText(
            "닭", "Chicken", "ニワトリ", "鸡", "雞", "Poule", "Pollo", "Цыпленок", "Hühnchen", "Pollo", "Frango");

        _trainInfoDic[TRAIN_ID.skull.ToString()] = new TrainInfo(TRAIN_ID.skull, "skull", CURRENCY_TYPE.COIN, 5000, CHARACTER_MISSION.COIN, 0, 5);
        _trainInfoDic[TRAIN_ID.skull.ToString()].setNameText(
            "해골", "Skeleton", "骸骨", "骷髅", "骷髏", "Squelette", "Scheletro", "Скелет", "Skelett", "Esqueleto", "Esqueleto");

        _trainInfoDic[TRAIN_ID.reaper.ToString()] = new TrainInfo(TRAIN_ID.reaper, "reaper", CURRENCY_TYPE.COIN, 5000, CHARACTER_MISSION.COIN, 0, 5);
        _trainInfoDic[TRAIN_ID.reaper.ToString()].setNameText(
            "사신", "Grim Reaper", "死神", "死神", "死神", "Faucheuse", "Tristo Mietitore", "Мрачный Жнец", "Sensenmann",
            "Parca", "Ceifador");

        _trainInfoDic[TRAIN_ID.frog.ToString()] = new TrainInfo(TRAIN_ID.frog, "frog", CURRENCY_TYPE.COIN, 5000, CHARACTER_MISSION.COIN, 0, 5);
        _trainInfoDic[TRAIN_ID.frog.ToString()].setNameText(
            "개구리", "Frog", "蛙", "青蛙", "青蛙", "Grenouille", "Rana", "Лягушка", "Frosch", "Rana", "Rã");

        _trainInfoDic[TRAIN_ID.hamburger.ToString()] = new TrainInfo(TRAIN_ID.hamburger, "hamburger", CURRENCY_TYPE.COIN, 5000, CHARACTER_MISSION.COIN, 0, 5);
        _trainInfoDic[TRAIN_ID.hamburger.ToString()].setNameText(
            "햄버거", "Hamburger", "ハンバーガー", "汉堡包", "漢堡包", "Hamburger", "Hamburger", "Гамбургер", "Hamburger",
            "Hamburguesa", "Hambúrguer");

        _trainInfoDic[TRAIN_ID.beer.ToString()] = new TrainInfo(TRAIN_ID.beer, "beer", CURRENCY_TYPE.COIN, 5000, CHARACTER_MISSION.COIN, 0, 5);
        _trainInfoDic[TRAIN_ID.beer.ToString()].setNameText(
            "맥주", "Beer", "ビール", "啤酒", "啤酒", "Bière", "Birra", "Пиво", "Bier", "Cerveza", "Cerveja");

        _trainInfoDic[TRAIN_ID.foodtruck.ToString()] = new TrainInfo(TRAIN_ID.foodtruck, "foodtruck", CURRENCY_TYPE.COIN, 5000, CHARACTER_MISSION.COIN, 0, 5);
        _trainInfoDic[TRAIN_ID.foodtruck.ToString()].setNameText(
            "푸드트럭", "Food truck", "キッチンカー", "食物餐车", "食物餐車", "Camion-restaurant", "Food truck", "Закусочная на колесах",
            "Imbisswagen", "Food truck", "Food truck");

        _trainInfoDic[TRAIN_ID.gacha.ToString()] = new TrainInfo(TRAIN_ID.gacha, "gacha", CURRENCY_TYPE.COIN, 5000, CHARACTER_MISSION.COIN, 0, 5);
        _trainInfoDic[TRAIN_ID.gacha.ToString()].setNameText(
            "뽑기 장난감", "Gacha Machine", "ガチャマシン", "Gacha机", "Gacha機", "Gacha Machine", "Macchina Gacha", "Машина Гача",
            "Gacha Maschine", "Gacha Machine", "Máquina Gacha");

        _trainInfoDic[TRAIN_ID.robot.ToString()] = new TrainInfo(TRAIN_ID.robot, "robot", CURRENCY_TYPE.COIN, 5000, CHARACTER_MISSION.COIN, 0, 5);
        _trainInfoDic[TRAIN_ID.robot.ToString()].setNameText(
            "로봇", "Robot", "ロボット", "机器人", "機器人", "Robot", "Robot", "робот", "Roboter", "Robot", "Robô");
        
        // Cupcake and crocodile use ATTEND with condition 16 and start inactive, as does update
        // below; loadTrainData reactivates any of them the player owns.
        _trainInfoDic[TRAIN_ID.cupcake.ToString()] = new TrainInfo(TRAIN_ID.cupcake, "cupcake", CURRENCY_TYPE.COIN, 5000, CHARACTER_MISSION.ATTEND, 16, 5);
        _trainInfoDic[TRAIN_ID.cupcake.ToString()].setNameText(
            "컵케익", "Cupcake", "カップケーキ", "杯蛋糕", "杯子蛋糕", "Gâteau", "Cupcake", "Кекс", "Cupcake", "Magdalena", "Cupcake");
        _trainInfoDic[TRAIN_ID.cupcake.ToString()].isActive = false;

        _trainInfoDic[TRAIN_ID.crocodile.ToString()] = new TrainInfo(TRAIN_ID.crocodile, "crocodile", CURRENCY_TYPE.COIN, 5000, CHARACTER_MISSION.ATTEND, 16, 5);
        _trainInfoDic[TRAIN_ID.crocodile.ToString()].setNameText(
            "악어", "Crocodilia", "ワニ", "鳄目", "鱷目", "Crocodilia", "Crocodylia", "Крокодилы", "Krokodile", "Crocodilia", "Crocodylia");
        _trainInfoDic[TRAIN_ID.crocodile.ToString()].isActive = false;

        _trainInfoDic[TRAIN_ID.firetruck.ToString()] = new TrainInfo(TRAIN_ID.firetruck, "firetruck", CURRENCY_TYPE.COIN, 5000, CHARACTER_MISSION.COIN, 0, 5);
        _trainInfoDic[TRAIN_ID.firetruck.ToString()].setNameText(
            "소방차", "Fire truck", "消防車", "消防车", "消防車", "Camion de pompier", "Camion dei pompieri", "Пожарная машина",
            "Feuerwehrauto", "Camión de bomberos", "Caminhão de bombeiros");

        _trainInfoDic[TRAIN_ID.update.ToString()] = new TrainInfo(TRAIN_ID.update, "update", CURRENCY_TYPE.COIN, 5000, CHARACTER_MISSION.COIN, 0, 5);
        _trainInfoDic[TRAIN_ID.update.ToString()].setNameText("업데이트", "Update", "Update", "Update", "Update", "Update", "Update", "Update", "Update", "Update", "Update");
        _trainInfoDic[TRAIN_ID.update.ToString()].isActive = false;

        // Sequence numbers follow the dictionary's enumeration order, so hstrain, added third, is
        // numbered 3 even though its TRAIN_ID ordinal is 14.
        int sequence = 1;

        foreach (KeyValuePair<string, TrainInfo> pair in _trainInfoDic)
        {
            _trainInfoDic[pair.Key].sequence = sequence;
            sequence++;
        }
    }

    /// <summary>
    /// Loads from the Resources/Sound folder by file name without extension. The as cast yields
    /// null when nothing of type AudioClip is found, so callers must handle null.
    /// </summary>
    public AudioClip getAudioClip(string soundFileName)
    {
        AudioClip clip = Resources.Load("Sound/" + soundFileName, typeof(AudioClip)) as AudioClip;

        return clip;
    }

    /// <summary>
    /// Milliseconds since the Unix epoch from the UTC clock, as a double with fractions; mission
    /// start times are stored in this form.
    /// </summary>
    public double getCurrentMilliseconds()
    {
        TimeSpan ts = DateTime.UtcNow - Jan1st1970;
        return ts.TotalMilliseconds;
    }

    /// <summary>
    /// Milliseconds from the local clock (DateTime.Now) minus the UTC epoch, truncated to long, so
    /// it differs from getCurrentMilliseconds by the device's UTC offset.
    /// </summary>
    public long getCurrentTime()
    {
        long currentTime = (long)((DateTime.Now - Jan1st1970).TotalMilliseconds);

        return currentTime;
    }

    /// <summary>
    /// Looks up a table value by count: 0 gives 0, counts 1 to 4 give 120, 5 gives 300, 6 gives 600
    /// and 7 gives 1800. Counts of 8 or more return 3600, the same as the table's last entry. A
    /// negative count indexes outside the array and throws.
    /// </summary>
    public int getRewardVideoTime(int count)
    {
        int[] timeArray = new int[] { 0, 120, 120, 120, 120, 300, 600, 1800, 3600 };

        if (count < 8)
        {
            return timeArray[count];
        }
        else
        {
            return 3600;
        }
    }

    /// <summary>
    /// Picks uniformly among the trains whose saved data marks them as owned. Iterating the enum
    /// includes max, which has no data and is skipped by the null check.
    /// </summary>
    public TRAIN_ID getRandomTrain()
    {
        List<TRAIN_ID> trainList = new List<TRAIN_ID>();

        foreach (TRAIN_ID trainID in Enum.GetValues(typeof(TRAIN_ID)))
        {
            TrainData trainData = GameData.getInstance().getTrainData(trainID);

            if (trainData != null && trainData.isGet == true)
            {
                trainList.Add(trainID);
            }
        }

        // Random.Range with int arguments excludes the upper bound, so every index is valid. The
        // pick needs at least one owned train, and loadTrainData marks the locomotive owned when
        // it has no saved record.
        return trainList[UnityEngine.Random.Range(0, trainList.Count)];
    }

    /// <summary>
    /// Counts owned trains only; getAmountTrain computes the same number.
    /// </summary>
    public int getTrainAmount()
    {
        int amount = 0;

        foreach (KeyValuePair<string, TrainData> pair in _trainDataDic)
        {
            if (pair.Value.isGet == true)
            {
                amount++;
            }
        }

        return amount;
    }

    /// <summary>
    /// Counts trains that are owned or whose catalog entry is active, which excludes the
    /// catalog-inactive ones (cupcake, crocodile, update) until they are owned. Every key in
    /// _trainDataDic must exist in _trainInfoDic or the indexer throws.
    /// </summary>
    public int getTrainMaxAmount()
    {
        int maxAmount = 0;

        foreach (KeyValuePair<string, TrainData> pair in _trainDataDic)
        {
            if (pair.Value.isGet == true || _trainInfoDic[pair.Key].isActive == true)
            {
                maxAmount++;
            }
        }

        return maxAmount;
    }

    /// <summary>
    /// Counts tails with isActive set, the ownership flag that unlockTrain and updateTailData
    /// maintain.
    /// </summary>
    public int getTailAmount()
    {
        int amount = 0;

        foreach (KeyValuePair<string, TailData> pair in _tailDataDic)
        {
            if (pair.Value.isActive == true)
            {
                amount++;
            }
        }

        return amount;
    }

    /// <summary>
    /// Counts the tails of trains that are owned or active in the catalog, which is the pool the
    /// player can collect from. Each saved tail key must name a TAIL_ID with a catalog entry, and
    /// its train must have a TrainData, or the lookups throw.
    /// </summary>
    public int getTailMaxAmount()
    {
        int maxAmount = 0;

        foreach (KeyValuePair<string, TailData> pair in _tailDataDic)
        {
            // Enum.Parse throws ArgumentException if a saved key is not a TAIL_ID name. The max
            // entry that loadTailData adds is skipped just below because it has no catalog data.
            TAIL_ID tailID = (TAIL_ID)Enum.Parse(typeof(TAIL_ID), pair.Key);
            if (tailID != TAIL_ID.max)
            {
                TailInfo tailInfo = _tailInfoDic[pair.Key];

                if (_trainDataDic[tailInfo.trainID.ToString()].isGet == true || _trainInfoDic[tailInfo.trainID.ToString()].isActive == true)
                {
                    maxAmount++;
                }
            }
        }

        return maxAmount;
    }

    /// <summary>
    /// Collects maps whose maxExp is at or below the player's total score and returns one
    /// uniformly; it is used to pick the target of a MAP_TOTAL mission.
    /// </summary>
    public MAP_ID getRandomMap()
    {
        List<MAP_ID> mapList = new List<MAP_ID>();

        foreach (MAP_ID mapID in Enum.GetValues(typeof(MAP_ID)))
        {
            // bonus and max have no catalog entry, so they are skipped before the dictionary
            // indexer could throw.
            if (!mapInfoDic.ContainsKey(mapID.ToString())) continue;
            MapData mapData = getMapData(mapID);
            MapInfo mapInfo = GameData.getInstance().mapInfoDic[mapID.ToString()];

            // Example: with totalScore 12000, grassland (0), desert (5000), lake (10000) and the
            // small-threshold maps qualify, but snow (20000) does not.
            if (playData.totalScore >= mapInfo.maxExp)
            {
                mapList.Add(mapID);
            }
        }

        return mapList[UnityEngine.Random.Range(0, mapList.Count)];
    }

    /// <summary>
    /// Chooses a medal for a MEDAL_TOTAL mission from silver up to the medal of the player's best
    /// score. A player at bronze or silver always gets silver.
    /// </summary>
    public MEDAL_TYPE getRandomMedal()
    {
        List<MEDAL_TYPE> medalTypeList = new List<MEDAL_TYPE>();

        MEDAL_TYPE nowMedalType = getMedalType(playData.bestScore);

        if ((int)nowMedalType <= (int)MEDAL_TYPE.silver)
        {
            return MEDAL_TYPE.silver;
        }

        // Example: bestScore 550 gives diamond, so the list is silver, gold and diamond and one of
        // the three is returned. Rainbow (700 and above) adds a fourth choice.
        foreach (MEDAL_TYPE medalType in Enum.GetValues(typeof(MEDAL_TYPE)))
        {
            if ((int)medalType >= (int)(MEDAL_TYPE.silver) && (int)medalType <= (int)nowMedalType)
            {
                medalTypeList.Add(medalType);
            }
        }

        return medalTypeList[UnityEngine.Random.Range(0, medalTypeList.Count)];
    }

    /// <summary>
    /// Returns the stage-mode value for a stage at a difficulty level. Each of the three tables
    /// holds 90 values indexed by the MODE_STAGE_ID ordinal, so STAGE_1 to STAGE_90 are valid and
    /// STAGE_MAX (90) is out of range.
    /// </summary>
    public float getStageModeSpeed(MODE_STAGE_ID stageID, int level)
    {
        float[] lowSpeedArry = new float[]{
            0.35f, 0.314f, 0.283f, 0.283f, 0.314f, 0.283f, 0.253f, 0.303f, 0.303f, 0.283f, 
            0.283f, 0.273f, 0.273f, 0.273f, 0.273f, 0.273f, 0.273f, 0.244f, 0.253f, 0.263f, 
            0.236f, 0.263f, 0.228f, 0.244f, 0.244f, 0.244f, 0.244f, 0.244f, 0.236f, 0.236f, 
            0.228f, 0.228f, 0.228f, 0.22f, 0.22f, 0.22f, 0.236f, 0.212f, 0.194f, 0.22f, 
            0.22f, 0.22f, 0.22f, 0.212f, 0.212f, 0.212f, 0.212f, 0.212f, 0.206f, 0.206f, 
            0.206f, 0.206f, 0.206f, 0.206f, 0.206f, 0.19f, 0.19f, 0.202f, 0.202f, 0.202f, 
            0.202f, 0.202f, 0.198f, 0.198f, 0.198f, 0.198f, 0.198f, 0.194f, 0.194f, 0.194f,
            0.198f, 0.198f, 0.198f, 0.22f, 0.19f, 0.22f, 0.198f, 0.198f, 0.198f, 0.22f, 
            0.198f, 0.198f, 0.198f, 0.198f, 0.198f, 0.198f, 0.198f, 0.198f, 0.198f, 0.198f
        };

        float[] midleSpeedArry = new float[] {
            0.293f, 0.263f, 0.236f, 0.236f, 0.263f, 0.236f, 0.212f, 0.253f, 0.253f, 0.236f, 0.236f, 0.228f, 0.228f,
             0.228f, 0.228f, 0.228f, 0.228f, 0.206f, 0.212f, 0.22f, 0.202f, 0.22f, 0.198f, 0.206f, 0.206f, 0.206f, 
            0.206f, 0.206f, 0.202f, 0.202f, 0.198f, 0.198f, 0.198f, 0.194f, 0.194f, 0.194f, 0.202f, 0.19f, 0.184f, 
            0.194f, 0.194f, 0.194f, 0.194f, 0.19f, 0.19f, 0.19f, 0.19f, 0.19f, 0.187f, 0.187f, 0.187f, 0.187f, 0.187f,
            0.187f, 0.187f, 0.183f, 0.183f, 0.186f, 0.186f, 0.186f, 0.186f, 0.186f, 0.185f, 0.185f, 0.185f, 0.185f, 
            0.185f, 0.184f, 0.184f, 0.184f, 0.185f, 0.185f, 0.185f, 0.194f, 0.183f, 0.194f, 0.185f, 0.185f, 0.185f, 
            0.194f, 0.185f, 0.185f, 0.185f, 0.185f, 0.185f, 0.185f, 0.185f, 0.185f, 0.185f, 0.185f
        };

        float[] highSpeedArry = new float[]{
            0.187f, 0.184f, 0.181f, 0.181f, 0.184f, 0.181f, 0.178f, 0.183f, 0.183f, 0.181f, 0.181f, 0.18f, 0.18f, 0.18f,
            0.18f, 0.18f, 0.18f, 0.177f, 0.178f, 0.179f, 0.176f, 0.179f, 0.175f, 0.177f, 0.177f, 0.177f, 0.177f, 0.177f, 
            0.176f, 0.176f, 0.175f, 0.175f, 0.175f, 0.174f, 0.174f, 0.174f, 0.176f, 0.173f, 0.169f, 0.174f, 0.174f, 0.174f, 
            0.174f, 0.173f, 0.173f, 0.173f, 0.173f, 0.173f, 0.172f, 0.172f, 0.172f, 0.172f, 0.172f, 0.172f, 0.172f, 0.168f, 
            0.168f, 0.171f, 0.171f, 0.171f, 0.171f, 0.171f, 0.17f, 0.17f, 0.17f, 0.17f, 0.17f, 0.169f, 0.169f, 0.169f, 0.17f, 
            0.17f, 0.17f, 0.174f, 0.168f, 0.174f, 0.17f, 0.17f, 0.17f, 0.174f, 0.17f, 0.17f, 0.17f, 0.17f, 0.17f, 0.17f, 0.17f, 
            0.17f, 0.17f, 0.17f
        };

        // Level 0 reads the first table and 1 the second; any other value, including negatives,
        // falls to the third table.
        if (level == 0)
        {
            Debug.Log("STAGE SPEED LOW LEVEL");
            return lowSpeedArry[Convert.ToInt32(stageID)];    
        }
        else if (level == 1)
        {
            Debug.Log("STAGE SPEED MIDLE LEVEL");
            return midleSpeedArry[Convert.ToInt32(stageID)];
        }
        else
        {
            Debug.Log("STAGE SPEED HIGH LEVEL");
            return highSpeedArry[Convert.ToInt32(stageID)];
        }
    }

    /// <summary>
    /// Single-table variant without a level. Its table holds 50 values, so it covers STAGE_1 to
    /// STAGE_50 only; later stages index past the end and throw.
    /// </summary>
    public float getStageModeSpeed(MODE_STAGE_ID stageID)
    {
        float[] speedArry = new float[]{
            0.344f, 0.312f, 0.282f, 0.282f, 0.312f, 0.282f, 0.252f, 0.296f, 0.296f, 0.254f, 0.254f, 0.236f, 0.236f, 0.236f, 0.236f, 0.236f, 0.236f, 
            0.22f, 0.228f, 0.24f, 0.206f, 0.24f, 0.19f, 0.212f, 0.212f, 0.212f, 0.212f, 0.212f, 0.206f, 0.206f, 0.198f, 0.198f, 0.198f, 0.19f, 0.19f, 
            0.19f, 0.206f, 0.187f, 0.179f, 0.181f, 0.187f, 0.187f, 0.187f, 0.185f, 0.185f, 0.183f, 0.183f, 0.183f, 0.181f, 0.181f
        };

        return speedArry[Convert.ToInt32(stageID)];
    }

    /// <summary>
    /// True once playData.bestStage reaches 90, the ordinal of STAGE_MAX, which is one past
    /// STAGE_90.
    /// </summary>
    public bool getStageModeAllClear()
    {
        if (getInstance().playData.bestStage >= Convert.ToInt32(MODE_STAGE_ID.STAGE_MAX))
        {
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// Thresholds are checked from the top down, so the first match wins. Example: 450 fails 700
    /// and 500, passes 300 and returns gold, and 99 returns bronze.
    /// </summary>
    public MEDAL_TYPE getMedalType(int score)
    {
        if (score >= 700)
        {
            return MEDAL_TYPE.rainbow;
        }
        else if (score >= 500)
        {
            return MEDAL_TYPE.diamond;
        }
        else if (score >= 300)
        {
            return MEDAL_TYPE.gold;
        }
        else if (score >= 100)
        {
            return MEDAL_TYPE.silver;
        }
        else
        {
            return MEDAL_TYPE.bronze;
        }
    }

    /// <summary>
    /// Sets the mission indicator when any slot's progress has reached its target, and clears it
    /// otherwise. It reads every slot through getMissionData and requires a registered IMainGame.
    /// </summary>
    public void checkMissionComplete()
    {
        bool isComplete = false;

        for (int index = 0; index < _missionStringDataList.Count; index++)
        {
            MissionInfo missionInfo = getMissionData(index);
            if (missionInfo.nowCount >= missionInfo.conditionCount)
            {
                isComplete = true;
            }
        }

        if (isComplete == true)
        {
            getInstance().getMainGame().activeMissionNew(true);
        }
        else
        {
            getInstance().getMainGame().activeMissionNew(false);
        }
    }

    /// <summary>
    /// Adds one PvP win to every PVP mission that is open, clamps the count at its target, then
    /// refreshes the indicator.
    /// </summary>
    public void updateMissionPvpWin()
    {
        for (int index = 0; index < _missionStringDataList.Count; index++)
        {
            MissionInfo missionInfo = getMissionData(index);

            MISSION_TYPE missionType = missionInfo.missionType;
            double startTime = missionInfo.startTime;
            double nowTime = getInstance().getCurrentMilliseconds();
            double maxMissionTime = getInstance().getMissionMaxTime(index);

            // A slot counts progress only while startTime is 0 or once at least
            // getMissionMaxTime(index) seconds have passed since it. Example: slot 0 started 300 s
            // ago is still waiting, since 300 < 600.
            if (startTime == 0 || (nowTime - startTime) / 1000 >= maxMissionTime)
            {
                if (missionType == MISSION_TYPE.PVP)
                {
                    int nowCount = missionInfo.nowCount;

                    nowCount++;
                    if (nowCount >= missionInfo.conditionCount)
                    {
                        nowCount = missionInfo.conditionCount;
                    }

                    // Passes false, so the new mission string reaches SaveData.setData but
                    // updateSaveData is not called here; the caller must commit later.
                    updateMissionData(index, nowCount, null, false);
                }
            }
        }
        // Runs once after all slots are updated, so the indicator reflects every change from this
        // call.
        checkMissionComplete();
    }

    /// <summary>
    /// Feeds one run's results into every open mission slot, then refreshes the indicator. With
    /// isPlayBonus only BONUS_TOTAL moves; otherwise each kind reads its own field of scoreData,
    /// and no change is committed through updateSaveData here.
    /// </summary>
    public void updateMissionScore(ScoreData scoreData, bool isPlayBonus = false)
    {
        for (int index = 0; index < _missionStringDataList.Count; index++)
        {
            MissionInfo missionInfo = getMissionData(index);

            MISSION_TYPE missionType = missionInfo.missionType;
            double startTime = missionInfo.startTime;
            double nowTime = getInstance().getCurrentMilliseconds();
            double maxMissionTime = getInstance().getMissionMaxTime(index);


            // The same open-slot gate as in updateMissionPvpWin: startTime 0, or the slot's
            // waiting time in seconds has elapsed.
            if (startTime == 0 || (nowTime - startTime) / 1000 >= maxMissionTime)
            {
                // A bonus call touches only BONUS_TOTAL and adds one per call.
                if (isPlayBonus)
                {
                    if (missionType == MISSION_TYPE.BONUS_TOTAL && isPlayBonus == true)
                    {
                        int nowCount = missionInfo.nowCount;

                        nowCount++;

                        updateMissionData(index, nowCount, null, false);
                    }
                }
                else
                {
                    // TRAIN_BEST keeps the best single score made with the target train. The run's
                    // score is clamped to the target and written only when it beats the stored
                    // value, so a weaker run leaves the slot unchanged.
                    if (missionType == MISSION_TYPE.TRAIN_BEST)
                    {
                        TRAIN_ID trainID = (TRAIN_ID)missionInfo.condition;

                        if (trainID == selectedTrain)
                        {
                            int nowCount = scoreData.score;

                            if (nowCount >= missionInfo.conditionCount)
                            {
                                nowCount = missionInfo.conditionCount;
                            }

                            if (nowCount > missionInfo.nowCount)
                            {
                                updateMissionData(index, nowCount, null, false);
                            }
                        }
                    }
                    else if (missionType == MISSION_TYPE.TRAIN_TOTAL)
                    {
                        // TRAIN_TOTAL accumulates scores made with the target train. Example:
                        // target 2000, stored 1900 and score 150 give 2050, which is clamped to
                        // 2000.
                        TRAIN_ID trainID = (TRAIN_ID)missionInfo.condition;

                        if (trainID == selectedTrain)
                        {
                            int nowCount = missionInfo.nowCount;
                            nowCount += scoreData.score;

                            if (nowCount >= missionInfo.conditionCount)
                            {
                                nowCount = missionInfo.conditionCount;
                            }

                            updateMissionData(index, nowCount, null, false);
                        }
                    }
                    else if (missionType == MISSION_TYPE.MAP_TOTAL)
                    {
                        // MAP_TOTAL accumulates scores made on the target map; condition holds the
                        // MAP_ID ordinal chosen by getRandomMap.
                        MAP_ID mapID = (MAP_ID)missionInfo.condition;

                        if (mapID == selectedMap)
                        {
                            int nowCount = missionInfo.nowCount;
                            nowCount += scoreData.score;

                            if (nowCount >= missionInfo.conditionCount)
                            {
                                nowCount = missionInfo.conditionCount;
                            }

                            updateMissionData(index, nowCount, null, false);
                        }
                    }
                    else if (missionType == MISSION_TYPE.MEDAL_TOTAL)
                    {
                        // MEDAL_TOTAL counts runs whose medal is at or above the target medal in
                        // declaration order. Example: a diamond run counts for a gold target, and
                        // a silver run does not.
                        MEDAL_TYPE medalType = (MEDAL_TYPE)missionInfo.condition;

                        if (scoreData.medalType >= medalType)
                        {
                            int nowCount = missionInfo.nowCount;

                            nowCount++;
                            if (nowCount >= missionInfo.conditionCount)
                            {
                                nowCount = missionInfo.conditionCount;
                            }

                            updateMissionData(index, nowCount, null, false);
                        }
                    }
                    else if (missionType == MISSION_TYPE.TAIL_TOTAL)
                    {
                        // TAIL_TOTAL adds the run's nowTailCount, whatever train or map was used,
                        // clamped to the target.
                        int nowCount = missionInfo.nowCount;
                        nowCount += scoreData.nowTailCount;

                        if (nowCount >= missionInfo.conditionCount)
                        {
                            nowCount = missionInfo.conditionCount;
                        }

                        updateMissionData(index, nowCount, null, false);
                    }
                    else if (missionType == MISSION_TYPE.COMBO)
                    {
                        // COMBO adds the run's count for the combo kind stored in condition; any
                        // other ordinal adds nothing and only re-clamps.
                        COMBO_TYPE comboType = (COMBO_TYPE)missionInfo.condition;
                        int nowCount = missionInfo.nowCount;

                        if (comboType == COMBO_TYPE.infinite)
                        {
                            nowCount += scoreData.infiniteCount;
                        }
                        else if (comboType == COMBO_TYPE.amazing)
                        {
                            nowCount += scoreData.amazingCount;
                        }
                        else if (comboType == COMBO_TYPE.wow)
                        {
                            nowCount += scoreData.wowCount;
                        }
                        else if (comboType == COMBO_TYPE.nice)
                        {
                            nowCount += scoreData.niceCount;
                        }

                        if (nowCount >= missionInfo.conditionCount)
                        {
                            nowCount = missionInfo.conditionCount;
                        }

                        updateMissionData(index, nowCount, null, false);
                    }
                }
            }
        }

        checkMissionComplete();
    }

    /// <summary>
    /// Waiting time per slot in seconds, compared against (now - startTime) / 1000: 600 for slot 0,
    /// 10800 for slot 1 and 28800 for every other index.
    /// </summary>
    public double getMissionMaxTime(int index)
    {
        double maxTime = 0d;

        if (index == 0)
        {
            maxTime = 600d;
        }
        else if (index == 1)
        {
            maxTime = 10800d;
        }
        else
        {
            maxTime = 28800d;
        }

        return maxTime;
    }

    /// <summary>
    /// Builds a new mission of the given kind with a random target item and a count scaled to the
    /// player's progress. Progress and start time begin at 0, so the slot is open at once.
    /// </summary>
    public MissionInfo getMissionInfo(MISSION_TYPE type)
    {
        int condition = 0;
        int conditionCount = 0;

        if (type == MISSION_TYPE.TRAIN_BEST)
        {
            TRAIN_ID trainID = getInstance().getRandomTrain();
            condition = Convert.ToInt32(trainID);

            int bestScore = getInstance().playData.bestScore;

            // Target tiers use strict >, so exactly 1000 falls to the 700 tier. Example: bestScore
            // 450 gives 400, 250 gives 300, and 150 gives 200.
            if (bestScore > 1000)
            {
                conditionCount = 1000;
            }
            else if (bestScore > 700)
            {
                conditionCount = 700;
            }
            else if (bestScore > 600)
            {
                conditionCount = 600;
            }
            else if (bestScore > 500)
            {
                conditionCount = 500;
            }
            else if (bestScore > 400)
            {
                conditionCount = 400;
            }
            else if (bestScore > 200)
            {
                conditionCount = 300;
            }
            else
            {
                conditionCount = 200;
            }
        }
        else if (type == MISSION_TYPE.TRAIN_TOTAL)
        {
            // The target train comes from getRandomTrain, so it is always one the player owns, and
            // the total is one of 2000, 2500 or 3000 with equal chance.
            TRAIN_ID trainID = getInstance().getRandomTrain();
            condition = Convert.ToInt32(trainID);

            List<int> conditionCountList = new List<int>() { 2000, 2500, 3000 };

            conditionCount = conditionCountList[UnityEngine.Random.Range(0, conditionCountList.Count)];
        }
        else if (type == MISSION_TYPE.MAP_TOTAL)
        {
            // The target map comes from getRandomMap, so its maxExp is already within the player's
            // total score.
            MAP_ID mapID = getInstance().getRandomMap();
            condition = Convert.ToInt32(mapID);

            List<int> conditionCountList = new List<int>() { 2000, 2500, 3000 };

            conditionCount = conditionCountList[UnityEngine.Random.Range(0, conditionCountList.Count)];
        }
        else if (type == MISSION_TYPE.TAIL_TOTAL)
        {
            // One of five tail targets, chosen uniformly.
            List<int> conditionCountList = new List<int>() { 50, 100, 150, 200, 300 };

            conditionCount = conditionCountList[UnityEngine.Random.Range(0, conditionCountList.Count)];
        }
        else if (type == MISSION_TYPE.MEDAL_TOTAL)
        {
            // Count is five per medal step between the player's current medal and the target, with
            // a minimum of one step. Example: diamond (3) with a silver (1) target gives 2 * 5 =
            // 10, and a player at silver or below always gets 1 * 5 = 5.
            MEDAL_TYPE rewardMedalType = getRandomMedal();
            MEDAL_TYPE nowMedalType = getMedalType(getInstance().playData.bestScore);

            condition = Convert.ToInt32(rewardMedalType);

            int medalLevel = (int)nowMedalType - (int)rewardMedalType;
            if (medalLevel <= 0)
            {
                medalLevel = 1;
            }

            conditionCount = medalLevel * 5;
        }
        else if (type == MISSION_TYPE.COMBO)
        {
            // Every COMBO_TYPE is equally likely. Targets are larger for players whose best score
            // is 500 or more: 25, 25, 10 and 5 against 15, 15, 5 and 2 for wow, nice, amazing and
            // infinite.
            List<COMBO_TYPE> rewardComboType = new List<COMBO_TYPE>();

            foreach (COMBO_TYPE comboType in Enum.GetValues(typeof(COMBO_TYPE)))
            {
                rewardComboType.Add(comboType);
            }

            COMBO_TYPE conditionCombo = rewardComboType[UnityEngine.Random.Range(0, rewardComboType.Count)];
            condition = Convert.ToInt32(conditionCombo);

            if (getInstance().playData.bestScore >= 500)
            {
                if (conditionCombo == COMBO_TYPE.wow)
                {
                    conditionCount = 25;
                }
                else if (conditionCombo == COMBO_TYPE.nice)
                {
                    conditionCount = 25;
                }
                else if (conditionCombo == COMBO_TYPE.amazing)
                {
                    conditionCount = 10;
                }
                else
                {
                    conditionCount = 5;
                }
            }
            else
            {
                if (conditionCombo == COMBO_TYPE.wow)
                {
                    conditionCount = 15;
                }
                else if (conditionCombo == COMBO_TYPE.nice)
                {
                    conditionCount = 15;
                }
                else if (conditionCombo == COMBO_TYPE.amazing)
                {
                    conditionCount = 5;
                }
                else
                {
                    conditionCount = 2;
                }
            }
        }
        else if (type == MISSION_TYPE.BONUS_TOTAL)
        {
            // Random.Range with int arguments excludes the upper bound, so this yields 1 or 2.
            conditionCount = UnityEngine.Random.Range(1, 3);
        }
        else if (type == MISSION_TYPE.PVP)
        {
            // 0 or 1, mapped to a target of 5 or 10 wins.
            int random = UnityEngine.Random.Range(0, 2);

            if (random == 0)
            {
                conditionCount = 5;
            }
            else
            {
                conditionCount = 10;
            }
        }
        // condition stays 0 for the kinds that set none: TAIL_TOTAL, BONUS_TOTAL and PVP.
        MissionInfo missionInfo = new MissionInfo(type, condition, conditionCount, 0, 0f);

        return missionInfo;
    }

    /// <summary>
    /// Returns null rather than throwing when the train has no saved record, as for TRAIN_ID.max;
    /// callers such as getRandomTrain check for it.
    /// </summary>
    public TrainData getTrainData(TRAIN_ID trainID)
    {
        if (_trainDataDic.ContainsKey(trainID.ToString()))
        {
            return _trainDataDic[trainID.ToString()];
        }

        return null;
    }

    /// <summary>
    /// Returns null when the tail has no record; after loadTailData every TAIL_ID, max included,
    /// has one.
    /// </summary>
    public TailData getTailData(TAIL_ID tailID)
    {
        if (_tailDataDic.ContainsKey(tailID.ToString()))
        {
            return _tailDataDic[tailID.ToString()];
        }

        return null;
    }

    /// <summary>
    /// Returns null when the map has no record; after loadMapData every MAP_ID except max has one.
    /// </summary>
    public MapData getMapData(MAP_ID mapID)
    {
        if (_mapDataDic.ContainsKey(mapID.ToString()))
        {
            return _mapDataDic[mapID.ToString()];
        }

        return null;
    }

    /// <summary>
    /// Returns the 1-based position, among the TOTAL maps in catalog order, of the first map that
    /// has no saved record or is not active, or 0 when all are active. Example: grassland and
    /// desert active and lake inactive gives 3.
    /// </summary>
    public int getNextMapSequence()
    {
        int sequence = 1;

        foreach (KeyValuePair<string, MapInfo> pair in mapInfoDic)
        {
            if (pair.Value.missionType == MAP_MISSION.TOTAL)
            {
                MapData mapData = getMapData(pair.Value.mapID);

                if (mapData == null)
                {
                    return sequence;
                }
                else
                {
                    if (mapData.isActive)
                    {
                        sequence++;
                    }
                    else
                    {
                        return sequence;
                    }
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Day number from the local date, counting 365 days for each year since the base year written
    /// in the code and adding the day of the year. Example: day 10 one year after the base year
    /// gives 1 * 365 + 10 = 375.
    /// </summary>
    public int getNowDay()
    {
        DateTime today = DateTime.Today;

        int year = today.Year - 2016;
        int day = today.DayOfYear;

        int attendDay = year * 365 + day;

        return attendDay;
    }

    /// <summary>
    /// Finds the tail of a train at a 0-based selection. Example: selectSequence 1 matches the
    /// TailInfo with sequence 2. It returns null when no tail matches.
    /// </summary>
    public GameData.TailInfo getSelectTail(GameData.TRAIN_ID trainID, int selectSequence)
    {
        foreach (KeyValuePair<string, TailInfo> pair in _tailInfoDic)
        {
            if (pair.Value.trainID == trainID && pair.Value.sequence == (selectSequence + 1))
            {
                return pair.Value;
            }
        }

        return null;
    }

    /// <summary>
    /// Rebuilds map progress from saved JSON strings keyed by MAP_ID name, adds default records for
    /// maps missing from the save, then reactivates catalog entries for owned maps.
    /// </summary>
    public void loadMapData(Dictionary<string, string> dataList)
    {
        foreach (KeyValuePair<string, string> pair in dataList)
        {
            JsonData jsonData = JsonMapper.ToObject(pair.Value);

            // Each field is read as text and converted with Convert, so all five keys must be
            // present in every saved string.
            bool isGet = Convert.ToBoolean(jsonData["isget"].ToString());
            int exp = Convert.ToInt32(jsonData["exp"].ToString());
            bool isActive = Convert.ToBoolean(jsonData["active"].ToString());
            int best = Convert.ToInt32(jsonData["best"].ToString());
            int total = Convert.ToInt32(jsonData["total"].ToString());

            _mapDataDic[pair.Key] = new MapData(isGet, exp, isActive, best, total);
        }

        // Gives any map without a saved record a default: grassland owned and active, every other
        // map, bonus included, not owned. Existing saved records are never overwritten.
        foreach(MAP_ID mapID in Enum.GetValues(typeof(MAP_ID)))
        {
            if (!isInvisibleMap(mapID) && !_mapDataDic.ContainsKey(mapID.ToString()))
            {
                if (mapID == MAP_ID.grassland)
                {
                    _mapDataDic[mapID.ToString()] = new MapData(true, 0, true, 0, 0);
                }
                else
                {
                    _mapDataDic[mapID.ToString()] = new MapData(false, 0, false, 0, 0);
                }
            }
        }

        // Owned maps get their catalog entry forced active, which is how snack and swamp become
        // selectable. Every owned key must have a MapInfo, and bonus has none.
        foreach (KeyValuePair<string, MapData> pair in _mapDataDic)
        {
            if (pair.Value.isGet == true)
            {
                _mapInfoDic[pair.Key].isActive = true;
            }
        }
    }

    /// <summary>
    /// Rebuilds train progress the same way loadMapData does, using the JSON keys isget, exp,
    /// active, select and best, with the locomotive as the only default owned train.
    /// </summary>
    public void loadTrainData(Dictionary<string, string> dataList)
    {
        foreach (KeyValuePair<string, string> pair in dataList)
        {
            JsonData jsonData = JsonMapper.ToObject(pair.Value);

            bool isGet = Convert.ToBoolean(jsonData["isget"].ToString());
            int exp = Convert.ToInt32(jsonData["exp"].ToString());
            bool isActive = Convert.ToBoolean(jsonData["active"].ToString());
            int selectedSeqeunce = Convert.ToInt32(jsonData["select"].ToString());
            int bestScore = Convert.ToInt32(jsonData["best"].ToString());

            _trainDataDic[pair.Key] = new TrainData(isGet, exp, isActive, selectedSeqeunce, bestScore);
        }

        foreach (TRAIN_ID trainID in Enum.GetValues(typeof(TRAIN_ID)))
        {
            if (!isInvisibleTrain(trainID) && !_trainDataDic.ContainsKey(trainID.ToString()))
            {
                if (trainID == TRAIN_ID.locomotive)
                {
                    _trainDataDic[trainID.ToString()] = new TrainData(true, 0, true, 0, 0);
                }
                else
                {
                    _trainDataDic[trainID.ToString()] = new TrainData(false, 0, false, 0, 0);
                }
            }
        }

        // Forces the catalog entry active for each owned train, undoing the inactive defaults
        // _initTrain sets for cupcake, crocodile and update.
        foreach (KeyValuePair<string, TrainData> pair in _trainDataDic)
        {
            if (pair.Value.isGet == true)
            {
                _trainInfoDic[pair.Key].isActive = true;
            }
        }
    }

    /// <summary>
    /// Rebuilds tail ownership from saved strings, then gives every TAIL_ID without one a record
    /// with only locomotive1 active. Unlike the map and train loaders there is no sentinel check,
    /// so max also gets an inactive record.
    /// </summary>
    public void loadTailData(Dictionary<string, string> dataList)
    {
        foreach (KeyValuePair<string, string> pair in dataList)
        {
            JsonData jsonData = JsonMapper.ToObject(pair.Value);
            bool isActive = Convert.ToBoolean(jsonData["active"].ToString());

            _tailDataDic[pair.Key] = new TailData(isActive);
        }

        foreach (TAIL_ID tailID in Enum.GetValues(typeof(TAIL_ID)))
        {
            if (!_tailDataDic.ContainsKey(tailID.ToString()))
            {
                if (tailID == TAIL_ID.locomotive1)
                {
                    _tailDataDic[tailID.ToString()] = new TailData(true);
                }
                else
                {
                    _tailDataDic[tailID.ToString()] = new TailData(false);
                }
            }
        }
    }

    /// <summary>
    /// Only the max sentinel counts as invisible; every real train is loaded.
    /// </summary>
    public bool isInvisibleTrain(TRAIN_ID trainID)
    {
        if (trainID == TRAIN_ID.max)
        {
            return true;
        }

        return false;
    }

    public bool isInvisibleMap(MAP_ID mapID)
    {
        if (mapID == MAP_ID.max)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Not-owned, inactive record with zero experience, selection and best score, used when
    /// updateTrainData meets an unknown train.
    /// </summary>
    private TrainData _getInitTrainData()
    {
        return new TrainData(false, 0, false, 0, 0);
    }

    /// <summary>
    /// A null argument means keep the current value; the update methods use this and the integer
    /// twin below to merge partial updates.
    /// </summary>
    private bool _getUpdateBooleanData(bool? bData, bool defaultData)
    {
        if (bData != null)
        {
            return (bool)bData;
        }
        else
        {
            return defaultData;
        }
    }

    private int _getUpdateIntegerData(int? iData, int defaultData)
    {
        if (iData != null)
        {
            return (int)iData;
        }
        else
        {
            return defaultData;
        }
    }

    /// <summary>
    /// Replaces the mission in slot index (0, 1 or 2) with a random kind the other two slots don't
    /// already use, and commits the save. TRAIN_TOTAL and MAP_TOTAL exclude each other.
    /// </summary>
    public void setMissionData(int index)
    {
        List<int> exceptIndexList = new List<int>();
        exceptIndexList.Add(0);
        exceptIndexList.Add(1);
        exceptIndexList.Add(2);
        // Leaves the two other slot numbers; an index outside 0 to 2 leaves all three, and each
        // slot is read below, so the list must hold at least three slots.
        exceptIndexList.Remove(index);

        List<MISSION_TYPE> activeMissionType = getActiveMissionTypeList();

        for (int i = 0; i < exceptIndexList.Count; i++)
        {
            MissionInfo missionInfo = getMissionData(exceptIndexList[i]);

            activeMissionType.Remove(missionInfo.missionType);

            // The two total kinds are treated as one family, so a slot holding either removes
            // both. Example: with TRAIN_TOTAL and TAIL_TOTAL in the other slots, the candidates
            // are TRAIN_BEST, MEDAL_TOTAL and BONUS_TOTAL.
            if (missionInfo.missionType == MISSION_TYPE.TRAIN_TOTAL)
            {
                activeMissionType.Remove(MISSION_TYPE.MAP_TOTAL);
            }
            else if (missionInfo.missionType == MISSION_TYPE.MAP_TOTAL)
            {
                activeMissionType.Remove(MISSION_TYPE.TRAIN_TOTAL);
            }
        }

        // COMBO and PVP are never offered here because getActiveMissionTypeList leaves them out.
        // The list is never empty, since at most five of its six kinds can be removed.
        MISSION_TYPE missionType = activeMissionType[UnityEngine.Random.Range(0, activeMissionType.Count)];

        MissionInfo newMissionInfo = getMissionInfo(missionType);
        setMissionData(index, missionType, newMissionInfo.condition, newMissionInfo.conditionCount, isUpdateSaveData: true);
    }

    /// <summary>
    /// Appends a new slot with zero progress and start time and stores the whole list in SaveData,
    /// committing only when isUpdateSaveData is true.
    /// </summary>
    public void addMissionData(MISSION_TYPE missionType, int condition, int conditionCount, bool isUpdateSaveData = true)
    {
        JsonData missionData = new JsonData();
        missionData["type"] = Convert.ToInt32(missionType);
        missionData["condition"] = condition;
        missionData["count"] = conditionCount;
        missionData["now"] = 0;
        missionData["starttime"] = 0;

        _missionStringDataList.Add(missionData.ToJson());
        // The entire list goes to SaveData under MISSION on every change, so the stored copy
        // always matches the in-memory slots.
        SaveData.getInstance().setData(SaveData.SAVE_DATA.MISSION, SaveData.getInstance().getDictionaryToString(_missionStringDataList));

        if (isUpdateSaveData)
        {
            SaveData.getInstance().updateSaveData();
        }
    }

    /// <summary>
    /// Overwrites an existing slot and resets its progress and start time to 0, so the new mission
    /// is open at once; the index must already exist in the list.
    /// </summary>
    public void setMissionData(int index, MISSION_TYPE missionType, int condition, int conditionCount, bool isUpdateSaveData = true)
    {
        JsonData missionData = new JsonData();
        missionData["type"] = Convert.ToInt32(missionType);
        missionData["condition"] = condition;
        missionData["count"] = conditionCount;
        missionData["now"] = 0;
        missionData["starttime"] = 0;

        _missionStringDataList[index] = missionData.ToJson();
        SaveData.getInstance().setData(SaveData.SAVE_DATA.MISSION, SaveData.getInstance().getDictionaryToString(_missionStringDataList));

        if (isUpdateSaveData)
        {
            SaveData.getInstance().updateSaveData();
        }
    }

    /// <summary>
    /// Rewrites one slot, keeping type, condition and target and replacing only the fields passed
    /// non-null. It commits by default only when isUpdateSaveData is true, and the default here is
    /// false.
    /// </summary>
    public void updateMissionData(int index, int? nowCount, double? startTime, bool isUpdateSaveData = false)
    {
        // The current slot is decoded first so that null arguments fall back to the stored values.
        MissionInfo missionInfo = getMissionData(index);

        JsonData missionData = new JsonData();
        missionData["type"] = Convert.ToInt32(missionInfo.missionType);
        missionData["condition"] = missionInfo.condition;
        missionData["count"] = missionInfo.conditionCount;

        if (nowCount != null)
        {
            missionData["now"] = (int)nowCount;
        }
        else
        {
            missionData["now"] = missionInfo.nowCount;
        }

        if (startTime != null)
        {
            missionData["starttime"] = (double)startTime;
        }
        else
        {
            missionData["starttime"] = missionInfo.startTime;
        }

        // The slot is replaced as a new string; MissionInfo objects obtained earlier do not see
        // the change.
        _missionStringDataList[index] = missionData.ToJson();
        SaveData.getInstance().setData(SaveData.SAVE_DATA.MISSION, SaveData.getInstance().getDictionaryToString(_missionStringDataList));

        if (isUpdateSaveData)
        {
            SaveData.getInstance().updateSaveData();
        }
    }

    /// <summary>
    /// Decodes one slot's JSON string. Every field goes through its text form and Convert, and the
    /// index must lie within the list.
    /// </summary>
    public MissionInfo getMissionData(int index)
    {
        string jsonString = _missionStringDataList[index];

        JsonData missionData = JsonMapper.ToObject(jsonString);

        MISSION_TYPE missionType = (MISSION_TYPE)Convert.ToInt32(missionData["type"].ToString());
        int condition = Convert.ToInt32(missionData["condition"].ToString());
        int conditionCount = Convert.ToInt32(missionData["count"].ToString());
        int nowCount = Convert.ToInt32(missionData["now"].ToString());
        double startTime = Convert.ToDouble(missionData["starttime"].ToString());

        MissionInfo missionInfo = new MissionInfo(missionType, condition, conditionCount, nowCount, startTime);

        return missionInfo;
    }

    /// <summary>
    /// Stores the flag and resends the whole dictionary to SaveData under ONOFF, committing only
    /// when asked.
    /// </summary>
    public void updateOnOff(ONOFF_ID onOffID, bool isOn, bool isUpdateSaveData = true)
    {
        _onOffDic[onOffID] = isOn;
        SaveData.getInstance().setData(SaveData.SAVE_DATA.ONOFF, SaveData.getInstance().getDictionaryToString(_onOffDic));

        if (isUpdateSaveData)
        {
            SaveData.getInstance().updateSaveData();
        }
    }

    /// <summary>
    /// Gives the player a train: its first tail is activated without its own commit, the catalog
    /// entry is made active, and the train is marked owned and active. The single commit comes from
    /// the final update, so all of these changes are committed together.
    /// </summary>
    public void unlockTrain(TRAIN_ID trainID, bool isUpdateSaveData = true)
    {
        TrainInfo trainInfo = trainInfoDic[trainID.ToString()];

        // Tails with sequence 1 are the starting tails, so a new train always has one to equip.
        foreach (KeyValuePair<string, TailInfo> tailPair in tailInfoDic)
        {
            if (tailPair.Value.trainID == trainID && tailPair.Value.sequence == 1)
            {
                updateTailData(tailPair.Value.tailID, true, false);
            }
        }

        _trainInfoDic[trainID.ToString()].isActive = true;
        // Experience, selection and best score are passed as null and keep their stored values.
        updateTrainData(trainID, true, null, true, null, null, isUpdateSaveData);
    }

    /// <summary>
    /// Makes the catalog entry active and marks the map owned; the saved active flag, experience,
    /// best and total are passed as null and stay as they were.
    /// </summary>
    public void unlockMap(MAP_ID mapID, bool isUpdateSaveData = true)
    {
        _mapInfoDic[mapID.ToString()].isActive = true;
        updateMapData(mapID, true, null, null, null, null, isUpdateSaveData);
    }

    /// <summary>
    /// Merges the non-null arguments into the map's record, creating an unowned record first if
    /// none exists, then rewrites its JSON string and sends the full map string dictionary to
    /// SaveData.
    /// </summary>
    public void updateMapData(MAP_ID mapID, bool? isGet, bool? isActive, int? exp, int? best = null, int? total = null, bool isUpdateSaveData = true)
    {
        JsonData mapDataJson = new JsonData();

        if (!_mapDataDic.ContainsKey(mapID.ToString()))
        {
            _mapDataDic[mapID.ToString()] = new MapData(false, 0, false, 0, 0);
        }

        MapData mapData = _mapDataDic[mapID.ToString()];

        // The merge happens before any write, so a null leaves that field as it was.
        bool isGetData = _getUpdateBooleanData(isGet, mapData.isGet);
        int expData = _getUpdateIntegerData(exp, mapData.exp);
        bool isActiveData = _getUpdateBooleanData(isActive, mapData.isActive);
        int bestData = _getUpdateIntegerData(best, mapData.best);
        int totalData = _getUpdateIntegerData(total, mapData.total);

        _mapDataDic[mapID.ToString()].isGet = isGetData;
        _mapDataDic[mapID.ToString()].exp = expData;
        _mapDataDic[mapID.ToString()].isActive = isActiveData;
        _mapDataDic[mapID.ToString()].best = bestData;
        _mapDataDic[mapID.ToString()].total = totalData;

        mapDataJson["isget"] = isGetData;
        mapDataJson["exp"] = expData;
        mapDataJson["active"] = isActiveData;
        mapDataJson["best"] = bestData;
        mapDataJson["total"] = totalData;              

        // The string dictionary is updated alongside the object so that the next SaveData.setData
        // carries this change.
        _mapStringDataDic[mapID.ToString()] = mapDataJson.ToJson();
        SaveData.getInstance().setData(SaveData.SAVE_DATA.MAP, SaveData.getInstance().getDictionaryToString(_mapStringDataDic));

        if (isUpdateSaveData)
        {
            SaveData.getInstance().updateSaveData();
        }
    }

    /// <summary>
    /// Same merge-and-save flow as updateMapData for trains. An unknown train starts from
    /// _getInitTrainData, and the whole train string dictionary goes to SaveData under TRAIN.
    /// </summary>
    public void updateTrainData(TRAIN_ID trainID, bool? isGet, int? exp, bool? isActive, int? selectedSeqeunce, int? bestScore = null, bool isUpdateSaveData = true)
    {
        JsonData trainDataJson = new JsonData();

        if (!_trainDataDic.ContainsKey(trainID.ToString()))
        {
            _trainDataDic[trainID.ToString()] = _getInitTrainData();
        }

        TrainData trainData = _trainDataDic[trainID.ToString()];

        bool isGetData = _getUpdateBooleanData(isGet, trainData.isGet);
        int expData = _getUpdateIntegerData(exp, trainData.exp);
        bool isActiveData = _getUpdateBooleanData(isActive, trainData.isActive);
        int seletedSequenceData = _getUpdateIntegerData(selectedSeqeunce, trainData.selectedSequence);
        int bestScoreData = _getUpdateIntegerData(bestScore, trainData.bestScore);

        trainDataJson["isget"] = isGetData;
        trainDataJson["exp"] = expData;
        trainDataJson["active"] = isActiveData;
        trainDataJson["select"] = seletedSequenceData;
        trainDataJson["best"] = bestScoreData;

        _trainDataDic[trainID.ToString()].isGet = isGetData;
        _trainDataDic[trainID.ToString()].exp = expData;
        _trainDataDic[trainID.ToString()].isActive = isActiveData;
        _trainDataDic[trainID.ToString()].selectedSequence = seletedSequenceData;
        _trainDataDic[trainID.ToString()].bestScore = bestScoreData;

        _trainStringDataDic[trainID.ToString()] = trainDataJson.ToJson();
        SaveData.getInstance().setData(SaveData.SAVE_DATA.TRAIN, SaveData.getInstance().getDictionaryToString(_trainStringDataDic));

        if (isUpdateSaveData)
        {
            SaveData.getInstance().updateSaveData();
        }
    }

    /// <summary>
    /// Same flow for a tail's single flag. A null isActive keeps the stored value, and a missing
    /// record starts inactive.
    /// </summary>
    public void updateTailData(TAIL_ID tailID, bool? isActive, bool isUpdateSaveData = true)
    {
        JsonData tailDataJson = new JsonData();

        if (!_tailDataDic.ContainsKey(tailID.ToString()))
        {
            _tailDataDic[tailID.ToString()] = new TailData(false);
        }

        TailData tailData = _tailDataDic[tailID.ToString()];

        bool isActiveData = _getUpdateBooleanData(isActive, tailData.isActive);

        tailDataJson["active"] = isActiveData;

        _tailDataDic[tailID.ToString()].isActive = isActiveData;

        _tailStringDataDic[tailID.ToString()] = tailDataJson.ToJson();
        SaveData.getInstance().setData(SaveData.SAVE_DATA.TAIL, SaveData.getInstance().getDictionaryToString(_tailStringDataDic));

        if (isUpdateSaveData)
        {
            SaveData.getInstance().updateSaveData();
        }
    }

    /// <summary>
    /// Writes the current playData.coinCount to SaveData, so callers change the count first, then
    /// call this. It then refreshes the main UI, which requires setMainGame to have run.
    /// </summary>
    public void updateCoinCount(bool isUpdateSaveData = true)
    {
        SaveData.getInstance().setData(SaveData.SAVE_DATA.COIN_COUNT, playData.coinCount.ToString());

        if (isUpdateSaveData)
        {
            SaveData.getInstance().updateSaveData();
        }

        // The MAIN UI object must carry a MainUIManager component, or GetComponent returns null
        // and the call fails.
        _mainGame.getMainUI(MAIN_UI.MAIN).GetComponent<MainUIManager>().updateCoinCount();
    }

    /// <summary>
    /// Gem counterpart of updateCoinCount, with the same ordering and UI requirements.
    /// </summary>
    public void updateGemCount(bool isUpdateSaveData = true)
    {
        SaveData.getInstance().setData(SaveData.SAVE_DATA.GEM_COUNT, playData.gemCount.ToString());

        if (isUpdateSaveData)
        {
            SaveData.getInstance().updateSaveData();
        }

        _mainGame.getMainUI(MAIN_UI.MAIN).GetComponent<MainUIManager>().updateGemCount();
    }

    /// <summary>
    /// Fills _tailInfoDic with three tails for each of the 23 trains except update. The arguments
    /// are train, tail, currency, price, sequence within the train and unlockLevel, and each entry
    /// gets a single name.
    /// </summary>
    private void _initTail()
    {
        _tailInfoDic[TAIL_ID.locomotive1.ToString()] = new TailInfo(TRAIN_ID.locomotive, TAIL_ID.locomotive1, CURRENCY_TYPE.COIN, 0, 1, 1);
        _tailInfoDic[TAIL_ID.locomotive1.ToString()].setNameText("기관차 짐칸1");

        _tailInfoDic[TAIL_ID.locomotive2.ToString()] = new TailInfo(TRAIN_ID.locomotive, TAIL_ID.locomotive2, CURRENCY_TYPE.COIN, 300, 2, 1);
        _tailInfoDic[TAIL_ID.locomotive2.ToString()].setNameText("기관차 짐칸2");

        _tailInfoDic[TAIL_ID.locomotive3.ToString()] = new TailInfo(TRAIN_ID.locomotive, TAIL_ID.locomotive3, CURRENCY_TYPE.COIN, 500, 3, 1);
        _tailInfoDic[TAIL_ID.locomotive3.ToString()].setNameText("기관차 짐칸3");

        _tailInfoDic[TAIL_ID.business1.ToString()] = new TailInfo(TRAIN_ID.business, TAIL_ID.business1, CURRENCY_TYPE.COIN, 0, 1, 1);
        _tailInfoDic[TAIL_ID.business1.ToString()].setNameText("비지니스맨 짐칸1");

        _tailInfoDic[TAIL_ID.business2.ToString()] = new TailInfo(TRAIN_ID.business, TAIL_ID.business2, CURRENCY_TYPE.COIN, 300, 2, 1);
        _tailInfoDic[TAIL_ID.business2.ToString()].setNameText("비지니스맨 짐칸2");

        _tailInfoDic[TAIL_ID.business3.ToString()] = new TailInfo(TRAIN_ID.business, TAIL_ID.business3, CURRENCY_TYPE.COIN, 500, 3, 1);
        _tailInfoDic[TAIL_ID.business3.ToString()].setNameText("비지니스맨 짐칸3");

        _tailInfoDic[TAIL_ID.hstrain1.ToString()] = new TailInfo(TRAIN_ID.hstrain, TAIL_ID.hstrain1, CURRENCY_TYPE.COIN, 0, 1, 1);
        _tailInfoDic[TAIL_ID.hstrain1.ToString()].setNameText("고속열차1");

        _tailInfoDic[TAIL_ID.hstrain2.ToString()] = new TailInfo(TRAIN_ID.hstrain, TAIL_ID.hstrain2, CURRENCY_TYPE.COIN, 900, 2, 1);
        _tailInfoDic[TAIL_ID.hstrain2.ToString()].setNameText("고속열차2");

        _tailInfoDic[TAIL_ID.hstrain3.ToString()] = new TailInfo(TRAIN_ID.hstrain, TAIL_ID.hstrain3, CURRENCY_TYPE.COIN, 1200, 3, 1);
        _tailInfoDic[TAIL_ID.hstrain3.ToString()].setNameText("고속열차3");

        _tailInfoDic[TAIL_ID.subway1.ToString()] = new TailInfo(TRAIN_ID.subway, TAIL_ID.subway1, CURRENCY_TYPE.COIN, 0, 1, 1);
        _tailInfoDic[TAIL_ID.subway1.ToString()].setNameText("지하철 짐칸1");

        _tailInfoDic[TAIL_ID.subway2.ToString()] = new TailInfo(TRAIN_ID.subway, TAIL_ID.subway2, CURRENCY_TYPE.COIN, 300, 2, 1);
        _tailInfoDic[TAIL_ID.subway2.ToString()].setNameText("지하철 짐칸2");

        _tailInfoDic[TAIL_ID.subway3.ToString()] = new TailInfo(TRAIN_ID.subway, TAIL_ID.subway3, CURRENCY_TYPE.COIN, 500, 3, 1);
        _tailInfoDic[TAIL_ID.subway3.ToString()].setNameText("지하철 짐칸3");

        _tailInfoDic[TAIL_ID.roller1.ToString()] = new TailInfo(TRAIN_ID.roller, TAIL_ID.roller1, CURRENCY_TYPE.COIN, 0, 1, 1);
        _tailInfoDic[TAIL_ID.roller1.ToString()].setNameText("롤러코스터 짐칸1");

        _tailInfoDic[TAIL_ID.roller2.ToString()] = new TailInfo(TRAIN_ID.roller, TAIL_ID.roller2, CURRENCY_TYPE.COIN, 600, 2, 1);
        _tailInfoDic[TAIL_ID.roller2.ToString()].setNameText("롤러코스터 짐칸2");

        _tailInfoDic[TAIL_ID.roller3.ToString()] = new TailInfo(TRAIN_ID.roller, TAIL_ID.roller3, CURRENCY_TYPE.COIN, 800, 3, 1);
        _tailInfoDic[TAIL_ID.roller3.ToString()].setNameText("롤러코스터 짐칸3");

        _tailInfoDic[TAIL_ID.shark1.ToString()] = new TailInfo(TRAIN_ID.shark, TAIL_ID.shark1, CURRENCY_TYPE.COIN, 0, 1, 1);
        _tailInfoDic[TAIL_ID.shark1.ToString()].setNameText("상어 짐칸1");

        _tailInfoDic[TAIL_ID.shark2.ToString()] = new TailInfo(TRAIN_ID.shark, TAIL_ID.shark2, CURRENCY_TYPE.COIN, 600, 2, 1);
        _tailInfoDic[TAIL_ID.shark2.ToString()].setNameText("상어 짐칸2");

        _tailInfoDic[TAIL_ID.shark3.ToString()] = new TailInfo(TRAIN_ID.shark, TAIL_ID.shark3, CURRENCY_TYPE.COIN, 800, 3, 1);
        _tailInfoDic[TAIL_ID.shark3.ToString()].setNameText("상어 짐칸3");

        _tailInfoDic[TAIL_ID.pirate1.ToString()] = new TailInfo(TRAIN_ID.pirate, TAIL_ID.pirate1, CURRENCY_TYPE.COIN, 0, 1, 1);
        _tailInfoDic[TAIL_ID.pirate1.ToString()].setNameText("해적 짐칸1");

        _tailInfoDic[TAIL_ID.pirate2.ToString()] = new TailInfo(TRAIN_ID.pirate, TAIL_ID.pirate2, CURRENCY_TYPE.COIN, 900, 2, 1);
        _tailInfoDic[TAIL_ID.pirate2.ToString()].setNameText("해적 짐칸2");

        _tailInfoDic[TAIL_ID.pirate3.ToString()] = new TailInfo(TRAIN_ID.pirate, TAIL_ID.pirate3, CURRENCY_TYPE.COIN, 1200, 3, 1);
        _tailInfoDic[TAIL_ID.pirate3.ToString()].setNameText("해적 짐칸3");

        _tailInfoDic[TAIL_ID.space1.ToString()] = new TailInfo(TRAIN_ID.space, TAIL_ID.space1, CURRENCY_TYPE.COIN, 0, 1, 1);
        _tailInfoDic[TAIL_ID.space1.ToString()].setNameText("우주선 짐칸1");

        _tailInfoDic[TAIL_ID.space2.ToString()] = new TailInfo(TRAIN_ID.space, TAIL_ID.space2, CURRENCY_TYPE.COIN, 900, 2, 1);
        _tailInfoDic[TAIL_ID.space2.ToString()].setNameText("우주선 짐칸2");

        _tailInfoDic[TAIL_ID.space3.ToString()] = new TailInfo(TRAIN_ID.space, TAIL_ID.space3, CURRENCY_TYPE.COIN, 1200, 3, 1);
        _tailInfoDic[TAIL_ID.space3.ToString()].setNameText("우주선 짐칸3");

        _tailInfoDic[TAIL_ID.knight1.ToString()] = new TailInfo(TRAIN_ID.knight, TAIL_ID.knight1, CURRENCY_TYPE.COIN, 0, 1, 1);
        _tailInfoDic[TAIL_ID.knight1.ToString()].setNameText("기사1");

        _tailInfoDic[TAIL_ID.knight2.ToString()] = new TailInfo(TRAIN_ID.knight, TAIL_ID.knight2, CURRENCY_TYPE.COIN, 1500, 2, 1);
        _tailInfoDic[TAIL_ID.knight2.ToString()].setNameText("기사2");

        _tailInfoDic[TAIL_ID.knight3.ToString()] = new TailInfo(TRAIN_ID.knight, TAIL_ID.knight3, CURRENCY_TYPE.COIN, 2000, 3, 1);
        _tailInfoDic[TAIL_ID.knight3.ToString()].setNameText("기사3");

        _tailInfoDic[TAIL_ID.sushi1.ToString()] = new TailInfo(TRAIN_ID.sushi, TAIL_ID.sushi1, CURRENCY_TYPE.COIN, 0, 1, 1);
        _tailInfoDic[TAIL_ID.sushi1.ToString()].setNameText("초밥 짐칸1");

        _tailInfoDic[TAIL_ID.sushi2.ToString()] = new TailInfo(TRAIN_ID.sushi, TAIL_ID.sushi2, CURRENCY_TYPE.COIN, 600, 2, 1);
        _tailInfoDic[TAIL_ID.sushi2.ToString()].setNameText("초밥 짐칸2");

        _tailInfoDic[TAIL_ID.sushi3.ToString()] = new TailInfo(TRAIN_ID.sushi, TAIL_ID.sushi3, CURRENCY_TYPE.COIN, 800, 3, 1);
        _tailInfoDic[TAIL_ID.sushi3.ToString()].setNameText("초밥 짐칸3");

        _tailInfoDic[TAIL_ID.cat1.ToString()] = new TailInfo(TRAIN_ID.cat, TAIL_ID.cat1, CURRENCY_TYPE.COIN, 0, 1, 1);
        _tailInfoDic[TAIL_ID.cat1.ToString()].setNameText("고양이 짐칸1");

        _tailInfoDic[TAIL_ID.cat2.ToString()] = new TailInfo(TRAIN_ID.cat, TAIL_ID.cat2, CURRENCY_TYPE.COIN, 900, 2, 1);
        _tailInfoDic[TAIL_ID.cat2.ToString()].setNameText("고양이 짐칸2");

        _tailInfoDic[TAIL_ID.cat3.ToString()] = new TailInfo(TRAIN_ID.cat, TAIL_ID.cat3, CURRENCY_TYPE.COIN, 1200, 3, 1);
        _tailInfoDic[TAIL_ID.cat3.ToString()].setNameText("고양이 짐칸3");

        _tailInfoDic[TAIL_ID.chicken1.ToString()] = new TailInfo(TRAIN_ID.chicken, TAIL_ID.chicken1, CURRENCY_TYPE.COIN, 0, 1, 1);
        _tailInfoDic[TAIL_ID.chicken1.ToString()].setNameText("닭 짐칸1");

        _tailInfoDic[TAIL_ID.chicken2.ToString()] = new TailInfo(TRAIN_ID.chicken, TAIL_ID.chicken2, CURRENCY_TYPE.COIN, 1200, 2, 1);
        _tailInfoDic[TAIL_ID.chicken2.ToString()].setNameText("닭 짐칸2");

        _tailInfoDic[TAIL_ID.chicken3.ToString()] = new TailInfo(TRAIN_ID.chicken, TAIL_ID.chicken3, CURRENCY_TYPE.COIN, 1600, 3, 1);
        _tailInfoDic[TAIL_ID.chicken3.ToString()].setNameText("닭 짐칸3");

        _tailInfoDic[TAIL_ID.skull1.ToString()] = new TailInfo(TRAIN_ID.skull, TAIL_ID.skull1, CURRENCY_TYPE.COIN, 0, 1, 1);
        _tailInfoDic[TAIL_ID.skull1.ToString()].setNameText("해골 짐칸1");

        _tailInfoDic[TAIL_ID.skull2.ToString()] = new TailInfo(TRAIN_ID.skull, TAIL_ID.skull2, CURRENCY_TYPE.COIN, 1500, 2, 1);
        _tailInfoDic[TAIL_ID.skull2.ToString()].setNameText("해골 짐칸2");

        _tailInfoDic[TAIL_ID.skull3.ToString()] = new TailInfo(TRAIN_ID.skull, TAIL_ID.skull3, CURRENCY_TYPE.COIN, 2000, 3, 1);
        _tailInfoDic[TAIL_ID.skull3.ToString()].setNameText("해골 짐칸3");

        _tailInfoDic[TAIL_ID.reaper1.ToString()] = new TailInfo(TRAIN_ID.reaper, TAIL_ID.reaper1, CURRENCY_TYPE.COIN, 0, 1, 1);
        _tailInfoDic[TAIL_ID.reaper1.ToString()].setNameText("사신1");

        _tailInfoDic[TAIL_ID.reaper2.ToString()] = new TailInfo(TRAIN_ID.reaper, TAIL_ID.reaper2, CURRENCY_TYPE.COIN, 1500, 2, 1);
        _tailInfoDic[TAIL_ID.reaper2.ToString()].setNameText("사신2");

        _tailInfoDic[TAIL_ID.reaper3.ToString()] = new TailInfo(TRAIN_ID.reaper, TAIL_ID.reaper3, CURRENCY_TYPE.COIN, 2000, 3, 1);
        _tailInfoDic[TAIL_ID.reaper3.ToString()].setNameText("사신3");

        _tailInfoDic[TAIL_ID.frog1.ToString()] = new TailInfo(TRAIN_ID.frog, TAIL_ID.frog1, CURRENCY_TYPE.COIN, 0, 1, 1);
        _tailInfoDic[TAIL_ID.frog1.ToString()].setNameText("개구리1");

        _tailInfoDic[TAIL_ID.frog2.ToString()] = new TailInfo(TRAIN_ID.frog, TAIL_ID.frog2, CURRENCY_TYPE.COIN, 1500, 2, 1);
        _tailInfoDic[TAIL_ID.frog2.ToString()].setNameText("개구리2");

        _tailInfoDic[TAIL_ID.frog3.ToString()] = new TailInfo(TRAIN_ID.frog, TAIL_ID.frog3, CURRENCY_TYPE.COIN, 2000, 3, 1);
        _tailInfoDic[TAIL_ID.frog3.ToString()].setNameText("개구리3");

        _tailInfoDic[TAIL_ID.hamburger1.ToString()] = new TailInfo(TRAIN_ID.hamburger, TAIL_ID.hamburger1, CURRENCY_TYPE.COIN, 0, 1, 1);
        _tailInfoDic[TAIL_ID.hamburger1.ToString()].setNameText("행버거1");

        _tailInfoDic[TAIL_ID.hamburger2.ToString()] = new TailInfo(TRAIN_ID.hamburger, TAIL_ID.hamburger2, CURRENCY_TYPE.COIN, 1500, 2, 1);
        _tailInfoDic[TAIL_ID.hamburger2.ToString()].setNameText("행버거2");

        _tailInfoDic[TAIL_ID.hamburger3.ToString()] = new TailInfo(TRAIN_ID.hamburger, TAIL_ID.hamburger3, CURRENCY_TYPE.COIN, 2000, 3, 1);
        _tailInfoDic[TAIL_ID.hamburger3.ToString()].setNameText("행버거3");

        _tailInfoDic[TAIL_ID.beer1.ToString()] = new TailInfo(TRAIN_ID.beer, TAIL_ID.beer1, CURRENCY_TYPE.COIN, 0, 1, 1);
        _tailInfoDic[TAIL_ID.beer1.ToString()].setNameText("맥주1");

        _tailInfoDic[TAIL_ID.beer2.ToString()] = new TailInfo(TRAIN_ID.beer, TAIL_ID.beer2, CURRENCY_TYPE.COIN, 1500, 2, 1);
        _tailInfoDic[TAIL_ID.beer2.ToString()].setNameText("맥주2");

        _tailInfoDic[TAIL_ID.beer3.ToString()] = new TailInfo(TRAIN_ID.beer, TAIL_ID.beer3, CURRENCY_TYPE.COIN, 2000, 3, 1);
        _tailInfoDic[TAIL_ID.beer3.ToString()].setNameText("맥주3");

        _tailInfoDic[TAIL_ID.foodtruck1.ToString()] = new TailInfo(TRAIN_ID.foodtruck, TAIL_ID.foodtruck1, CURRENCY_TYPE.COIN, 0, 1, 1);
        _tailInfoDic[TAIL_ID.foodtruck1.ToString()].setNameText("푸드트럭1");

        _tailInfoDic[TAIL_ID.foodtruck2.ToString()] = new TailInfo(TRAIN_ID.foodtruck, TAIL_ID.foodtruck2, CURRENCY_TYPE.COIN, 1500, 2, 1);
        _tailInfoDic[TAIL_ID.foodtruck2.ToString()].setNameText("푸드트럭2");

        _tailInfoDic[TAIL_ID.foodtruck3.ToString()] = new TailInfo(TRAIN_ID.foodtruck, TAIL_ID.foodtruck3, CURRENCY_TYPE.COIN, 2000, 3, 1);
        _tailInfoDic[TAIL_ID.foodtruck3.ToString()].setNameText("푸드트럭3");

        _tailInfoDic[TAIL_ID.cupcake1.ToString()] = new TailInfo(TRAIN_ID.cupcake, TAIL_ID.cupcake1, CURRENCY_TYPE.COIN, 0, 1, 1);
        _tailInfoDic[TAIL_ID.cupcake1.ToString()].setNameText("컵 케익1");

        _tailInfoDic[TAIL_ID.cupcake2.ToString()] = new TailInfo(TRAIN_ID.cupcake, TAIL_ID.cupcake2, CURRENCY_TYPE.COIN, 1500, 2, 1);
        _tailInfoDic[TAIL_ID.cupcake2.ToString()].setNameText("컵 케익2");

        _tailInfoDic[TAIL_ID.cupcake3.ToString()] = new TailInfo(TRAIN_ID.cupcake, TAIL_ID.cupcake3, CURRENCY_TYPE.COIN, 2000, 3, 1);
        _tailInfoDic[TAIL_ID.cupcake3.ToString()].setNameText("컵 케익3");

        _tailInfoDic[TAIL_ID.crocodile1.ToString()] = new TailInfo(TRAIN_ID.crocodile, TAIL_ID.crocodile1, CURRENCY_TYPE.COIN, 0, 1, 1);
        _tailInfoDic[TAIL_ID.crocodile1.ToString()].setNameText("악어1");

        _tailInfoDic[TAIL_ID.crocodile2.ToString()] = new TailInfo(TRAIN_ID.crocodile, TAIL_ID.crocodile2, CURRENCY_TYPE.COIN, 1500, 2, 1);
        _tailInfoDic[TAIL_ID.crocodile2.ToString()].setNameText("악어2");

        _tailInfoDic[TAIL_ID.crocodile3.ToString()] = new TailInfo(TRAIN_ID.crocodile, TAIL_ID.crocodile3, CURRENCY_TYPE.COIN, 2000, 3, 1);
        _tailInfoDic[TAIL_ID.crocodile3.ToString()].setNameText("악어3");


        _tailInfoDic[TAIL_ID.gacha1.ToString()] = new TailInfo(TRAIN_ID.gacha, TAIL_ID.gacha1, CURRENCY_TYPE.COIN, 0, 1, 1);
        _tailInfoDic[TAIL_ID.gacha1.ToString()].setNameText("뽑기1");

        _tailInfoDic[TAIL_ID.gacha2.ToString()] = new TailInfo(TRAIN_ID.gacha, TAIL_ID.gacha2, CURRENCY_TYPE.COIN, 2500, 2, 1);
        _tailInfoDic[TAIL_ID.gacha2.ToString()].setNameText("뽑기2");

        _tailInfoDic[TAIL_ID.gacha3.ToString()] = new TailInfo(TRAIN_ID.gacha, TAIL_ID.gacha3, CURRENCY_TYPE.COIN, 3000, 3, 1);
        _tailInfoDic[TAIL_ID.gacha3.ToString()].setNameText("뽑기3");


        _tailInfoDic[TAIL_ID.robot1.ToString()] = new TailInfo(TRAIN_ID.robot, TAIL_ID.robot1, CURRENCY_TYPE.COIN, 0, 1, 1);
        _tailInfoDic[TAIL_ID.robot1.ToString()].setNameText("로봇1");

        _tailInfoDic[TAIL_ID.robot2.ToString()] = new TailInfo(TRAIN_ID.robot, TAIL_ID.robot2, CURRENCY_TYPE.COIN, 2500, 2, 1);
        _tailInfoDic[TAIL_ID.robot2.ToString()].setNameText("로봇2");

        _tailInfoDic[TAIL_ID.robot3.ToString()] = new TailInfo(TRAIN_ID.robot, TAIL_ID.robot3, CURRENCY_TYPE.COIN, 3000, 3, 1);
        _tailInfoDic[TAIL_ID.robot3.ToString()].setNameText("로봇3");

        _tailInfoDic[TAIL_ID.firetruck1.ToString()] = new TailInfo(TRAIN_ID.firetruck, TAIL_ID.firetruck1, CURRENCY_TYPE.COIN, 0, 1, 1);
        _tailInfoDic[TAIL_ID.firetruck1.ToString()].setNameText("소방차1");

        _tailInfoDic[TAIL_ID.firetruck2.ToString()] = new TailInfo(TRAIN_ID.firetruck, TAIL_ID.firetruck2, CURRENCY_TYPE.COIN, 2500, 2, 1);
        _tailInfoDic[TAIL_ID.firetruck2.ToString()].setNameText("소방차2");

        _tailInfoDic[TAIL_ID.firetruck3.ToString()] = new TailInfo(TRAIN_ID.firetruck, TAIL_ID.firetruck3, CURRENCY_TYPE.COIN, 3000, 3, 1);
        _tailInfoDic[TAIL_ID.firetruck3.ToString()].setNameText("소방차3");
    }

    /// <summary>
    /// Called once from the constructor. It builds the catalogs before setting defaults, so the
    /// locomotive and locomotive1 it selects exist in them.
    /// </summary>
    private void _initGame()
    {
        _initMap();
        _initTrain();
        _initTail();

        _selectedScene = SCENE_ID.MAIN;
        _selectedTrain = TRAIN_ID.locomotive;
        _selectedTail = TAIL_ID.locomotive1;
    }

    /// <summary>
    /// Sums the values of all stage entries; STAGE_MODE trains compare this total with their
    /// condition.
    /// </summary>
    public int getStageModeStar()
    {
        int totalStar = 0;

        foreach (KeyValuePair<MODE_STAGE_ID, int> pair in stageModeLevelDic)
        {
            totalStar += pair.Value;
        }

        return totalStar;
    }

    /// <summary>
    /// Checks whether a train's unlock condition is met right now, independent of whether it is
    /// already owned. Only BEST (best score) and STAGE_MODE (summed stage values) can return true.
    /// </summary>
    public bool getIsUnlockTrain(TRAIN_ID trainID)
    {
        TrainInfo trainInfo = trainInfoDic[trainID.ToString()];
        TrainData trainData = getTrainData(trainID);

        if (trainInfo.missionType == CHARACTER_MISSION.BEST)
        {
            if (getInstance().playData.bestScore >= trainInfo.condition)
            {
                return true;
            }
        }
        else if (trainInfo.missionType == CHARACTER_MISSION.STAGE_MODE)
        {
            if (getStageModeStar() >= trainInfo.condition)
            {
                return true;
            }
        }
        else if (trainInfo.missionType == CHARACTER_MISSION.CHAR_BEST)
        {

        }
        else if (trainInfo.missionType == CHARACTER_MISSION.DOWNLOAD_INFINTESTAIRS)
        {

        }

        return false;
    }

    /// <summary>
    /// Same count as getTrainAmount: saved trains marked owned.
    /// </summary>
    public int getAmountTrain()
    {
        int amount = 0;

        foreach (KeyValuePair<string, TrainData> pair in _trainDataDic)
        {
            if (pair.Value.isGet == true)
            {
                amount++;
            }
        }

        return amount;
    }

    /// <summary>
    /// Buckets a best score into 100-point bands. Example: 845 gives 800~899, 1000 and above give
    /// 1000+, and anything under 100, negatives included, gives 100-.
    /// </summary>
    public string getBestScoreText(int score)
    {
        string text = string.Empty;

        if (score >= 1000)
        {
            text = "1000+";
        }
        else if (score >= 900 && score < 1000)
        {
            text = "900~999";
        }
        else if (score >= 800 && score < 900)
        {
            text = "800~899";
        }
        else if (score >= 700 && score < 800)
        {
            text = "700~799";
        }
        else if (score >= 600 && score < 700)
        {
            text = "600~699";
        }
        else if (score >= 500 && score < 600)
        {
            text = "500~599";
        }
        else if (score >= 400 && score < 500)
        {
            text = "400~499";
        }
        else if (score >= 300 && score < 400)
        {
            text = "300~399";
        }
        else if (score >= 200 && score < 300)
        {
            text = "200~299";
        }
        else if (score >= 100 && score < 200)
        {
            text = "100~199";
        }
        else
        {
            text = "100-";
        }

        return text;
    }

    /// <summary>
    /// Buckets a total score: 10,000-point bands from 10,000 up, one band for 5,000 to 9,999,
    /// 100,000+ at the top and 5000- below. Example: 23456 gives 20,000~29,999.
    /// </summary>
    public string getTotalScoreText(int score)
    {
        string text = string.Empty;

        if (score >= 100000)
        {
            text = "100,000+";
        }
        else if (score >= 90000 && score < 100000)
        {
            text = "90,000~99,999";
        }
        else if (score >= 80000 && score < 90000)
        {
            text = "80,000~89,999";
        }
        else if (score >= 70000 && score < 80000)
        {
            text = "70,000~79,999";
        }
        else if (score >= 60000 && score < 70000)
        {
            text = "60,000~69,999";
        }
        else if (score >= 50000 && score < 60000)
        {
            text = "50,000~59,999";
        }
        else if (score >= 40000 && score < 50000)
        {
            text = "40,000~49,999";
        }
        else if (score >= 30000 && score < 40000)
        {
            text = "30,000~39,999";
        }
        else if (score >= 20000 && score < 30000)
        {
            text = "20,000~29,999";
        }
        else if (score >= 10000 && score < 20000)
        {
            text = "10,000~19,999";
        }
        else if (score >= 5000 && score < 10000)
        {
            text = "5,000~9,999";
        }
        else
        {
            text = "5000-";
        }

        return text;
    }

    /// <summary>
    /// Mission kinds eligible for random assignment: every MISSION_TYPE except COMBO and PVP, in
    /// declaration order.
    /// </summary>
    public List<MISSION_TYPE> getActiveMissionTypeList()
    {
        List<MISSION_TYPE> missionTypeList = new List<MISSION_TYPE>();

        foreach (MISSION_TYPE missionType in Enum.GetValues(typeof(MISSION_TYPE)))
        {
            if (missionType != MISSION_TYPE.COMBO && missionType != MISSION_TYPE.PVP)
            {
                missionTypeList.Add(missionType);
            }
        }

        return missionTypeList;
    }

    /// <summary>
    /// Walks up from level 1, subtracting each level's requirement while the remaining experience
    /// covers it. Example: exp 100 passes level 1 (40, leaving 60) and level 2 (50, leaving 10),
    /// then stops at level 3, which needs 60, and returns (3, 10, 60).
    /// </summary>
    public LevelInfo getNextTrainLevel(int exp)
    {
        int nowLevel = 1;
        int nextLevelExp = 0;
        int restExp = 0;

        while (true)
        {
            nextLevelExp = _getNextTrainLevelCount(nowLevel);

            if (exp >= nextLevelExp)
            {
                nowLevel++;
                exp -= nextLevelExp;
            }
            else
            {
                restExp = exp;

                break;
            }
        }

        return new LevelInfo(nowLevel, restExp, nextLevelExp);
    }

    /// <summary>
    /// Reverse lookup of _initMap's numbering. If several entries share a sequence the last one
    /// enumerated wins, and when none matches the result is grassland.
    /// </summary>
    public MAP_ID getMapIDWithSequence(int sequence)
    {
        MAP_ID mapID = MAP_ID.grassland;

        foreach (KeyValuePair<string, MapInfo> pair in _mapInfoDic)
        {
            if (pair.Value.sequence == sequence)
            {
                mapID = (MAP_ID)Enum.Parse(typeof(MAP_ID), pair.Key);
            }
        }

        return mapID;
    }

    /// <summary>
    /// Experience needed to leave a level: 27 table entries for levels 1 to 27, then 480 for every
    /// higher level. Levels start at 1, so the walk in getNextTrainLevel never reads index -1.
    /// </summary>
    private int _getNextTrainLevelCount(int level)
    {
        int[] maxExpArray = new int[] { 40, 50, 60, 70, 80, 90, 100, 110, 120, 130, 145, 160, 175, 190, 205, 220, 235, 250, 265, 280, 320, 340, 360, 400, 420, 440, 460 };

        if (level > maxExpArray.Length)
        {
            return 480;
        }

        return maxExpArray[level - 1];
    }

    /// <summary>
    /// Returns 500 for every level; the argument does not change the result.
    /// </summary>
    public int getMissionGemReward(int level)
    {
        return 500;
    }

    /// <summary>
    /// Same walk as getNextTrainLevel with a flat 5 per level. Example: exp 12 gives level 3 with 2
    /// left and 5 needed.
    /// </summary>
    public LevelInfo getNextMissionRewardLevel(int exp)
    {
        int nowLevel = 1;
        int nextLevelExp = 0;
        int restExp = 0;

        while (true)
        {
            nextLevelExp = getNextMissionRewardLevelCount(nowLevel);

            if (exp >= nextLevelExp)
            {
                nowLevel++;
                exp -= nextLevelExp;
            }
            else
            {
                restExp = exp;

                break;
            }
        }

        return new LevelInfo(nowLevel, restExp, nextLevelExp);
    }

    public int getNextMissionRewardLevelCount(int level)
    {
        return 5;
    }

    /// <summary>
    /// Only assigns while nothing is stored, so the first non-null IMainGame stays registered and
    /// later calls are ignored.
    /// </summary>
    public void setMainGame(IMainGame mainGame)
    {
        if (_mainGame == null)
        {
            _mainGame = mainGame;
        }
    }

    public IMainGame getMainGame()
    {
        return _mainGame;
    }

    /// <summary>
    /// Classifies a drag by distance and angle: shorter than threshold gives CENTER, otherwise the
    /// direction from begin to end is sorted into 90-degree sectors centred on up, left and right.
    /// </summary>
    public DRAG_WAY getDragWay(Vector3 begin, Vector3 end, int threshold)
    {
        double dist = Math.Sqrt(Math.Pow(end.x - begin.x, 2) + Math.Pow(end.y - begin.y, 2));

        if (dist < threshold)
        {
            return DRAG_WAY.CENTER;
        }

        // compute angle
        double angle = Math.Round(Math.Atan2(end.y - begin.y, end.x - begin.x) * 180 / Math.PI);

        if (angle < 0)
        {
            angle += 360;
        }

        // Example: a drag from (0, 0) to (10, 10) has length about 14.1. With threshold 10 its
        // angle is exactly 45, which falls into the RIGHT sector, since UP starts above 45.
        if (angle <= 135 && angle > 45)
        {
            return DRAG_WAY.UP;
        }
        else if (angle > 135 && angle <= 225)
        {
            return DRAG_WAY.LEFT;
        }
        else if (angle <= 45 || angle > 315)
        {
            return DRAG_WAY.RIGHT;
        }
        else
        {
            return DRAG_WAY.CENTER;
        }
    }

    /// <summary>
    /// Asks Unity Ads whether an ad is ready to show.
    /// </summary>
    public bool getIsReadyVideo()
    {
        return Advertisement.IsReady();
    }

    /// <summary>
    /// Stores the callback before asking the plugin to show the ad, so completeShowVideoAds can
    /// report the outcome to it.
    /// </summary>
    public void showVideoAds(Action<bool> completeVideoAds)
    {
        _completeVideoAds = completeVideoAds;

        PluginManager.getInstance().showVideoAd();
    }

    /// <summary>
    /// Reports true only for ShowResult.Finished; Skipped and Failed both report false. It invokes
    /// the stored callback directly, so showVideoAds must have stored one before this runs.
    /// </summary>
    public void completeShowVideoAds(ShowResult result)
    {
        if(result == ShowResult.Finished)
        {
            _completeVideoAds(true);
        }
        else
        {
            _completeVideoAds(false);
        }
    }

    /// <summary>
    /// Refreshes the banner when at least 60 seconds of Time.time have passed since the last
    /// refresh, then stamps the new time. Since the stamp starts at 0, the first refresh happens on
    /// the first call after 60 seconds of play.
    /// </summary>
    public void checkRefreshBanner()
    {
        float nowTime = Time.time - getInstance().bannerRefreshTime;

        if (nowTime >= 60f)
        {
            Debug.Log("AD BANNER REFRESH");
            PluginManager.getInstance().refreshBanner();

            getInstance().bannerRefreshTime = Time.time;
        }
    }
}
