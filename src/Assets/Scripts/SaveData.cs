/*
 * Keeps the game's persistent progress as one string-to-string dictionary, stored in Unity
 * PlayerPrefs under a single key as a base64-encoded BinaryFormatter blob. existSaveData decodes
 * that blob into saveDatas. initSaveData then copies each SAVE_DATA entry into the GameData
 * singleton: it applies defaults for missing keys, decodes nested collections that are themselves
 * base64 BinaryFormatter strings, and runs one-time stage migrations. Writes go the other way:
 * setData changes the in-memory dictionary and updateSaveData re-encodes the whole dictionary into
 * PlayerPrefs. Callers reach the class through the lazily created static instance returned by
 * getInstance.
 */
using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;
using System.Security.Cryptography;

public class SaveData  {
    /// <summary>
    /// Entry keys. Each value is stored under the member's name (key.ToString()), so renaming a
    /// member loses its saved value, while reordering or inserting members does not.
    /// </summary>
    public enum SAVE_DATA
    {
        BEST_SCORE,                 // 최고 점수
        BEST_STAGE,                 // 최고 스테이지
        BEST_TAIL,                  // 최고 꼬리 칸수
        TOTAL_SCORE,                // 누적 점수

        COIN_COUNT,                 // 코인

        GEM_COUNT,                  // 보석

        MISSION_LEVEL,              // 미션 레벨
        MISSION_CLEAR_COUNT,        // 미션 클리어 횟수

        /// <summary>
        /// Holds a base64 BinaryFormatter Dictionary&lt;ONOFF_ID, bool&gt;, not a plain value.
        /// </summary>
        ONOFF,                      // on off

        SELECTED_TRAIN,             // 선택한 기차
        SELECTED_TAIL,              // 선택한 꼬리
        SELECTED_MAP,               // 선택한 맵
        SELECTED_MODE,              // 선택한 모드

        /// <summary>
        /// TRAIN, MAP and TAIL each hold a base64 BinaryFormatter Dictionary&lt;string, string&gt;
        /// read through _getDictionaryData.
        /// </summary>
        TRAIN,                      // 기차 구입 여부
        MAP,                        // 맵
        TAIL,                       // 꼬리

        /// <summary>
        /// Holds a base64 BinaryFormatter List&lt;string&gt;.
        /// </summary>
        MISSION,                    // 미션

        TUTORIAL_COUNT,             // 튜토리얼

        BONUS_TAIL_COUNT,           // 보너스 꼬리 누적

        PLAY_COUNT,                 // 누적 플레이 횟수

        ATTEND_COUNT,               // 누적 출석 횟수
        ATTEND_SET_COUNT,           // 재출석 가능 횟수
        ATTEND_DATE,                // 출석 마지막 일

        ACCESS_UPDATE_DATE,         // 접속 업데이트 일
        ACCESS_DATE,                // 접속 일

        DASH_TICKET,

        REVIEW_POPUP_COUNT,

        PVP_WIN_COUNT,
        PVP_LOSE_COUNT,
        PVP_TICKET,

        PROMOTION_IOS,
        PROMOTION_UPDATE_DATE,

        CONTROL_TYPE,

        TUTORIAL_BUTTON_COUNT,

        /// <summary>
        /// STAGE_MODE_LEVEL holds a base64 Dictionary&lt;MODE_STAGE_ID, int&gt;, while
        /// SELECTED_STAGE_LEVEL is a plain integer.
        /// </summary>
        STAGE_MODE_LEVEL,
        SELECTED_STAGE_LEVEL,

        /// <summary>
        /// Holds a base64 BinaryFormatter List&lt;SLOT_ITEM_ID&gt;.
        /// </summary>
        SLOT_ITEM_LIST,                 // 슬롯 내부

        /// <summary>
        /// Read as a long through _getLongData, unlike the int counters.
        /// </summary>
        SLOT_START_TIME,                // 슬롯 생성 시작 시간
        SLOT_REWARD_COUNT,              // 슬롯 획득 횟수

        SLOT_UPDATE_DATE,               // 슬롯 업데이트 일
    };

    public class DataKeyPair
    {
        public string key;
        public string data;
    }

    /// <summary>
    /// Keys are SAVE_DATA names. Values are strings holding a decimal number, an enum member name,
    /// or base64 of a serialized collection. existSaveData and setSaveData replace the whole
    /// dictionary.
    /// </summary>
    public Dictionary<string, string> saveDatas;

    /// <summary>
    /// Name of the PlayerPrefs key that holds the whole encoded dictionary, not a file path.
    /// </summary>
    public readonly string SAVE_FILE_NAME = "saveDatas";

    public SaveData()
    {
        saveDatas = new Dictionary<string, string>();
    }

    // Singleton
    private static SaveData _saveData = null;

    /// <summary>
    /// Expects GameData's instance to be ready with non-null onOffDic and stageModeLevelDic. It
    /// should be called on the getInstance() object, because the setData calls below go through
    /// getInstance() while updateSaveData serializes this object's own dictionary.
    /// </summary>
    public void initSaveData()
    {
        Debug.Log("INIT SAVE DATA");
        // Called for its side effect too: on success it replaces saveDatas with the stored
        // dictionary, which every getData below reads.
        if (existSaveData() == true)
        {
            // 최고 점수
            GameData.getInstance().playData.bestScore = _getIntData(SAVE_DATA.BEST_SCORE);
            // 최고 스테이지
            GameData.getInstance().playData.bestStage = _getIntData(SAVE_DATA.BEST_STAGE);
            // 최고 꼬리 칸수
            GameData.getInstance().playData.bestTailCount = _getIntData(SAVE_DATA.BEST_TAIL);
            // 누적 점수
            GameData.getInstance().playData.totalScore = _getIntData(SAVE_DATA.TOTAL_SCORE);

            // 코인
            GameData.getInstance().playData.coinCount = _getIntData(SAVE_DATA.COIN_COUNT, 100);

            // 보석
            GameData.getInstance().playData.gemCount = _getIntData(SAVE_DATA.GEM_COUNT);

            // 튜토리얼
            GameData.getInstance().playData.tutorialCount = _getIntData(SAVE_DATA.TUTORIAL_COUNT);

            // 미션 레벨
            GameData.getInstance().playData.missionLevel = _getIntData(SAVE_DATA.MISSION_LEVEL, 1);
            // 미션 클리어 횟수
            GameData.getInstance().playData.missionClearCount = _getIntData(SAVE_DATA.MISSION_CLEAR_COUNT);

            // 보너스 꼬리 누적
            GameData.getInstance().playData.bonusTotalCount = _getIntData(SAVE_DATA.BONUS_TAIL_COUNT);

            // 누적 플레이 횟수
            GameData.getInstance().playData.playCount = _getIntData(SAVE_DATA.PLAY_COUNT);

            // 누적 출석 횟수
            GameData.getInstance().playData.attendCount = _getIntData(SAVE_DATA.ATTEND_COUNT);
            // 재출석 가능 횟수
            GameData.getInstance().playData.attendSetCount = _getIntData(SAVE_DATA.ATTEND_SET_COUNT);
            // 출석 일
            GameData.getInstance().playData.attendDate = _getIntData(SAVE_DATA.ATTEND_DATE);

            // 접속 업데이트 일
            GameData.getInstance().playData.accessUpdateDate = _getIntData(SAVE_DATA.ACCESS_UPDATE_DATE);
            // 접속 일
            GameData.getInstance().playData.accessDate = _getIntData(SAVE_DATA.ACCESS_DATE);

            // Defaults apply only when a key is absent from an existing save. An old save lacking
            // DASH_TICKET yields 5 tickets, whereas a brand-new player gets 0 in the else branch.
            GameData.getInstance().playData.dashTicket = _getIntData(SAVE_DATA.DASH_TICKET, 5);

            GameData.getInstance().playData.reviewPopupCount = _getIntData(SAVE_DATA.REVIEW_POPUP_COUNT, 0);

            GameData.getInstance().playData.pvpWinCount = _getIntData(SAVE_DATA.PVP_WIN_COUNT, 0);
            GameData.getInstance().playData.pvpLoseCount = _getIntData(SAVE_DATA.PVP_LOSE_COUNT, 0);
            GameData.getInstance().playData.pvpTicket = _getIntData(SAVE_DATA.PVP_TICKET, 0);

            // Stored as the enum's integer value; a missing key falls back to SLIDE's value before
            // being cast back.
            GameData.getInstance().playData.controlType = (GameData.CONTROL_TYPE)_getIntData(SAVE_DATA.CONTROL_TYPE, (int)GameData.CONTROL_TYPE.SLIDE);

            GameData.getInstance().playData.tutorialButtonCount = _getIntData(SAVE_DATA.TUTORIAL_BUTTON_COUNT);

            // A missing key gives 0, cast to the MODE_STAGE_ID whose value is 0; the migrations
            // below may overwrite it.
            GameData.getInstance().playData.selectedStageLevel = (GameData.MODE_STAGE_ID)_getIntData(SAVE_DATA.SELECTED_STAGE_LEVEL);

            GameData.getInstance().playData.slotUpdateDate = _getIntData(SAVE_DATA.SLOT_UPDATE_DATE);
            // Parsed with Convert.ToInt64, so values beyond int range survive.
            GameData.getInstance().startTimeSlot = _getLongData(SAVE_DATA.SLOT_START_TIME);
            GameData.getInstance().slotRewardCount = _getIntData(SAVE_DATA.SLOT_REWARD_COUNT);

            // 선택 기차, 꼬리, 맵, 모드
            string sTrain = getData(SAVE_DATA.SELECTED_TRAIN);
            // Selections are stored as enum member names. An empty string means never saved and
            // picks the default, while a name not in the enum makes Enum.Parse throw.
            if (sTrain != string.Empty)
            {
                GameData.getInstance().selectedTrain = (GameData.TRAIN_ID)Enum.Parse(typeof(GameData.TRAIN_ID), sTrain);
            }
            else
            {
                GameData.getInstance().selectedTrain = GameData.TRAIN_ID.locomotive;
            }

            string sMode = getData(SAVE_DATA.SELECTED_MODE);
            if (sMode != string.Empty)
            {
                GameData.getInstance().selectedMode = (GameData.MODE_ID)Enum.Parse(typeof(GameData.MODE_ID), sMode);
            }
            else
            {
                GameData.getInstance().selectedMode = GameData.MODE_ID.NORMAL;
            }

            string sTail = getData(SAVE_DATA.SELECTED_TAIL);
            if (sTail != string.Empty)
            {
                GameData.getInstance().selectedTail = (GameData.TAIL_ID)Enum.Parse(typeof(GameData.TAIL_ID), sTail);
            }
            else
            {
                GameData.getInstance().selectedTail = GameData.TAIL_ID.locomotive1;
            }

            string sMap = getData(SAVE_DATA.SELECTED_MAP);
            if (sMap != string.Empty)
            {
                GameData.getInstance().selectedMap = (GameData.MAP_ID)Enum.Parse(typeof(GameData.MAP_ID), sMap);
            }
            else
            {
                GameData.getInstance().selectedMap = GameData.MAP_ID.grassland;
            }

            // on off
            string onOffData = getData(SAVE_DATA.ONOFF);
            // When ONOFF is absent, onOffDic keeps whatever GameData already holds.
            if (onOffData != string.Empty)
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                MemoryStream mStream = new MemoryStream(Convert.FromBase64String(onOffData));
                GameData.getInstance().onOffDic = (Dictionary<GameData.ONOFF_ID, bool>)binaryFormatter.Deserialize(mStream);
            }

            // Forced true on every load of an existing save. It reaches storage only if a later
            // step in this method writes ONOFF again.
            GameData.getInstance().onOffDic[GameData.ONOFF_ID.IS_UPDATE_SETTING_CONTROL] = true;

            // 미션
            string missionData = getData(SAVE_DATA.MISSION);

            if (missionData != string.Empty)
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                MemoryStream mStream = new MemoryStream(Convert.FromBase64String(missionData));
                GameData.getInstance().missionStringDataList = (List<string>)binaryFormatter.Deserialize(mStream);
            }

            string stageLevelData = getData(SAVE_DATA.STAGE_MODE_LEVEL);
            if (stageLevelData != string.Empty)
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                MemoryStream mStream = new MemoryStream(Convert.FromBase64String(stageLevelData));
                GameData.getInstance().stageModeLevelDic = (Dictionary<GameData.MODE_STAGE_ID, int>)binaryFormatter.Deserialize(mStream);
            }

            // 기차, 맵, 꼬리 점검
            GameData.getInstance().trainStringDic = _getDictionaryData(SAVE_DATA.TRAIN);
            // Like TRAIN, a missing MAP or TAIL key yields a new empty dictionary rather than
            // null, so the load calls at the end get an object in this branch.
            GameData.getInstance().mapStringDic = _getDictionaryData(SAVE_DATA.MAP);
            GameData.getInstance().tailStringDic = _getDictionaryData(SAVE_DATA.TAIL);

            // 튜토리얼 횟수
            if (GameData.getInstance().playData.tutorialCount > 0)
            {
                // A positive tutorialCount overrides the separately stored button count; for
                // example, tutorialCount 3 with a stored button count of 0 leaves both at 3.
                GameData.getInstance().playData.tutorialButtonCount = GameData.getInstance().playData.tutorialCount;
            }

            // Stage Update
            if ((GameData.getInstance().onOffDic.ContainsKey(GameData.ONOFF_ID.IS_UPDATE_STAGE_LEVEL) == false) ||
                (GameData.getInstance().onOffDic.ContainsKey(GameData.ONOFF_ID.IS_UPDATE_STAGE_LEVEL) == true && GameData.getInstance().onOffDic[GameData.ONOFF_ID.IS_UPDATE_STAGE_LEVEL] == false))
            {
                // One-time migration, guarded by IS_UPDATE_STAGE_LEVEL being absent or false.
                // Every stage id whose integer value is below bestStage is marked 1 and the rest
                // 0, overwriting loaded entries. With bestStage 12, ids 0 to 11 become 1 and ids
                // 12 upward become 0.
                int bestStage = GameData.getInstance().playData.bestStage;

                foreach (GameData.MODE_STAGE_ID stageID in Enum.GetValues(typeof(GameData.MODE_STAGE_ID)))
                {
                    if (Convert.ToInt32(stageID) < bestStage)
                    {
                        GameData.getInstance().stageModeLevelDic[stageID] = 1;
                        
                    }
                    else
                    {
                        GameData.getInstance().stageModeLevelDic[stageID] = 0;
                    }
                }

                // Thresholds are inclusive: bestStage 10 unlocks business, and 30 also unlocks
                // hstrain, while 29 unlocks only business.
                if (bestStage >= 10)
                {
                    GameData.getInstance().unlockTrain(GameData.TRAIN_ID.business, false);
                }
                if (bestStage >= 30)
                {
                    GameData.getInstance().unlockTrain(GameData.TRAIN_ID.hstrain, false);
                }

                GameData.getInstance().playData.selectedStageLevel = (GameData.MODE_STAGE_ID)bestStage;

                // Setting the flag and writing ONOFF in the same save is what keeps this block
                // from running on later loads.
                GameData.getInstance().onOffDic[GameData.ONOFF_ID.IS_UPDATE_STAGE_LEVEL] = true;
                getInstance().setData(SaveData.SAVE_DATA.ONOFF, getInstance().getDictionaryToString(GameData.getInstance().onOffDic));
                getInstance().setData(SaveData.SAVE_DATA.SELECTED_STAGE_LEVEL, Convert.ToInt32(GameData.getInstance().playData.selectedStageLevel) + "");

                getInstance().setData(SaveData.SAVE_DATA.STAGE_MODE_LEVEL, getInstance().getDictionaryToString(GameData.getInstance().stageModeLevelDic));

                // Writes to PlayerPrefs without an explicit PlayerPrefs.Save, unlike
                // replaceSaveData.
                updateSaveData();
            }

            if ((GameData.getInstance().onOffDic.ContainsKey(GameData.ONOFF_ID.IS_UPDATE_STAGE_LEVEL2) == false) ||
                (GameData.getInstance().onOffDic.ContainsKey(GameData.ONOFF_ID.IS_UPDATE_STAGE_LEVEL2) == true && GameData.getInstance().onOffDic[GameData.ONOFF_ID.IS_UPDATE_STAGE_LEVEL2] == false))
            {
                int bestStage = GameData.getInstance().playData.bestStage;
                // Only an exact bestStage of 69 is raised to 70. IS_UPDATE_STAGE_LEVEL2 is set
                // only inside this branch, so for any other value the check repeats on every load.
                if (bestStage == 69)
                {
                    GameData.getInstance().playData.bestStage = 70;
                    GameData.getInstance().playData.selectedStageLevel = (GameData.MODE_STAGE_ID)bestStage;

                    GameData.getInstance().onOffDic[GameData.ONOFF_ID.IS_UPDATE_STAGE_LEVEL2] = true;
                    getInstance().setData(SaveData.SAVE_DATA.BEST_STAGE, GameData.getInstance().playData.bestStage.ToString());
                    getInstance().setData(SaveData.SAVE_DATA.SELECTED_STAGE_LEVEL, Convert.ToInt32(GameData.getInstance().playData.selectedStageLevel) + "");
                    getInstance().setData(SaveData.SAVE_DATA.ONOFF, getInstance().getDictionaryToString(GameData.getInstance().onOffDic));

                    updateSaveData();
                }
            }

            // 슬롯 내부
            string slotItemData = getData(SAVE_DATA.SLOT_ITEM_LIST);
            // Left as GameData holds it when no slot list was ever saved.
            if (slotItemData != string.Empty)
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                MemoryStream mStream = new MemoryStream(Convert.FromBase64String(slotItemData));
                GameData.getInstance().slotItemList = (List<GameData.SLOT_ITEM_ID>)binaryFormatter.Deserialize(mStream);
            }
        }
        else
        {
            // 처음 시작할 때 조작
            GameData.getInstance().playData.coinCount = 100;
            // A first start gets no dash tickets, unlike the default of 5 used when an existing
            // save lacks the key.
            GameData.getInstance().playData.dashTicket = 0;

            GameData.getInstance().selectedMode = GameData.MODE_ID.NORMAL;

            // Marking the flag on a fresh save keeps the stage migration above from running on its
            // later loads.
            GameData.getInstance().onOffDic[GameData.ONOFF_ID.IS_UPDATE_STAGE_LEVEL] = true;
            // Stores onOffDic as it is now, before the default-fill loop below, so flags that loop
            // adds are not in this saved copy until ONOFF is written again.
            getInstance().setData(SaveData.SAVE_DATA.ONOFF, getInstance().getDictionaryToString(GameData.getInstance().onOffDic));

            GameData.getInstance().playData.controlType = GameData.CONTROL_TYPE.SLIDE;
            getInstance().setData(SaveData.SAVE_DATA.CONTROL_TYPE, Convert.ToInt32(GameData.getInstance().playData.controlType) + "");

            updateSaveData();
        }

        // Runs on both paths. Any ONOFF_ID missing from onOffDic is added, with BGM and sound
        // defaulting on and every other flag off; entries already present, loaded or set above,
        // are left alone.
        foreach (GameData.ONOFF_ID onOffID in Enum.GetValues(typeof(GameData.ONOFF_ID)))
        {
            if ((GameData.getInstance().onOffDic.ContainsKey(onOffID) == false))
            {
                if (onOffID == GameData.ONOFF_ID.IS_ON_BGM || onOffID == GameData.ONOFF_ID.IS_ON_SOUND)
                {
                    GameData.getInstance().onOffDic[onOffID] = true;
                }
                else
                {
                    GameData.getInstance().onOffDic[onOffID] = false;
                }
            }
        }

        // Fills missing stage ids with level 0, skipping STAGE_MAX; ids already present keep their
        // value.
        foreach (GameData.MODE_STAGE_ID stageID in Enum.GetValues(typeof(GameData.MODE_STAGE_ID)))
        {
            if (stageID != GameData.MODE_STAGE_ID.STAGE_MAX && (GameData.getInstance().stageModeLevelDic.ContainsKey(stageID) == false))
            {
                GameData.getInstance().stageModeLevelDic[stageID] = 0;
            }
        }

        // On a fresh start these are GameData's own dictionaries, since only the existing-save
        // branch assigns them.
        GameData.getInstance().loadTrainData(GameData.getInstance().trainStringDic);
        GameData.getInstance().loadMapData(GameData.getInstance().mapStringDic);
        GameData.getInstance().loadTailData(GameData.getInstance().tailStringDic);
    }
    
    private void _setDebugData()
    {
        GameData.getInstance().playData.coinCount = 100000;
        GameData.getInstance().playData.bestScore = 1000;
        GameData.getInstance().playData.dashTicket = 1;
    }

    /// <summary>
    /// Reverses the base64 plus BinaryFormatter encoding; a missing key gives a new empty
    /// dictionary, and invalid base64 makes Convert.FromBase64String throw.
    /// </summary>
    private Dictionary<string, string> _getDictionaryData(SAVE_DATA saveData)
    {
        string data = getData(saveData);
        if (data != string.Empty)
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            MemoryStream mStream = new MemoryStream(Convert.FromBase64String(data));
            return (Dictionary<string, string>)binaryFormatter.Deserialize(mStream);
        }

        return new Dictionary<string, string>();
    }
    private bool _getBooleanData(SAVE_DATA saveData)
    {
        string data = getData(saveData);
        if (data != string.Empty)
        {
            return Convert.ToBoolean(data);
        }
        return false;
    }
    /// <summary>
    /// Parses stored decimal text. A missing key gives defValue, or 0 when defValue is null;
    /// non-numeric text makes Convert.ToInt32 throw instead of falling back.
    /// </summary>
    private int _getIntData(SAVE_DATA saveData, int? defValue = null)
    {
        string data = getData(saveData);
        if (data != string.Empty)
        {
            return Convert.ToInt32(data);
        }
        return defValue != null ? defValue.Value : 0;
    }
    /// <summary>
    /// Same rules as _getIntData, with 64-bit parsing.
    /// </summary>
    private long _getLongData(SAVE_DATA saveData, long? defValue = null)
    {
        string data = getData(saveData);
        if (data != string.Empty)
        {
            return Convert.ToInt64(data);
        }
        return defValue != null ? defValue.Value : 0;
    }

    /// <summary>
    /// Creates the shared instance on the first call and returns that same object afterwards.
    /// </summary>
    public static SaveData getInstance()
    {
        if (_saveData == null)
            _saveData = new SaveData();

        return _saveData;
    }

    /// <summary>
    /// PlayerPrefs.DeleteAll removes every PlayerPrefs key, not only SAVE_FILE_NAME. It leaves
    /// saveDatas in memory untouched, so a later updateSaveData writes those entries back.
    /// </summary>
    public void deleteSaveData()
    {
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Besides answering, a non-empty stored string is decoded and replaces saveDatas; an empty or
    /// missing key leaves saveDatas unchanged.
    /// </summary>
    public bool existSaveData()
    {
        string data = PlayerPrefs.GetString(SAVE_FILE_NAME);

        if (string.IsNullOrEmpty(data) == false)
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            MemoryStream mStream = new MemoryStream(Convert.FromBase64String(data));
            saveDatas = (Dictionary<string, string>)binaryFormatter.Deserialize(mStream);

            Debug.Log("EXIST SAVE DATA");

            return true;
        }
        else
        {
            Debug.Log("NOT EXIST SAVE DATA");
            return false;
        }
    }

    /// <summary>
    /// Changes only the in-memory dictionary; nothing reaches PlayerPrefs until updateSaveData
    /// runs.
    /// </summary>
    public void setData(SAVE_DATA key, string data)
    {
        saveDatas[key.ToString()] = data;
    }

    /// <summary>
    /// Writes an already encoded string, such as getSaveData's output, straight to PlayerPrefs and
    /// flushes it. saveDatas is not reloaded, so existSaveData must run to read it back.
    /// </summary>
    public void replaceSaveData(string data)
    {
        PlayerPrefs.SetString(SAVE_FILE_NAME, data);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Replaces the in-memory dictionary by reference without persisting it.
    /// </summary>
    public void setSaveData(Dictionary<string, string> data)
    {
        saveDatas = data;
    }

    /// <summary>
    /// Produces the same encoding updateSaveData stores, so its result can be handed to
    /// replaceSaveData.
    /// </summary>
    public String getSaveData()
    {
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        MemoryStream mStream = new MemoryStream();
        binaryFormatter.Serialize(mStream, saveDatas);

        return Convert.ToBase64String(mStream.GetBuffer());
    }

    /// <summary>
    /// Produces the base64 BinaryFormatter text that initSaveData decodes for ONOFF,
    /// STAGE_MODE_LEVEL and the other collection entries; the object must be serializable by
    /// BinaryFormatter.
    /// </summary>
    public String getDictionaryToString(object dicObject)
    {
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        MemoryStream mStream = new MemoryStream();
        binaryFormatter.Serialize(mStream, dicObject);

        return Convert.ToBase64String(mStream.GetBuffer());
    }

    /// <summary>
    /// Returns string.Empty for a missing key, which every reader above treats as "use the
    /// default".
    /// </summary>
    public string getData(SAVE_DATA key)
    {
        if (saveDatas.ContainsKey(key.ToString()))
        {
            return saveDatas[key.ToString()];
        }

        return string.Empty;
    }

    /// <summary>
    /// Re-encodes the entire dictionary on each call.
    /// </summary>
    public void updateSaveData()
    {
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        MemoryStream mStream = new MemoryStream();
        binaryFormatter.Serialize(mStream, saveDatas);

        PlayerPrefs.SetString(SAVE_FILE_NAME, Convert.ToBase64String(mStream.GetBuffer()));
    }

}
