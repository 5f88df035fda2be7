/*
 * Runs one-opponent real-time matches over Google Play Games. A lazily created singleton listens
 * for room events and exchanges JSON messages with the opponent. startQuickGame resets state and
 * asks the platform for a quick game. Once OnRoomConnected moves the match to INSERT_ROOM, each
 * setup step uses the same handshake: one side sends a SEND message with its data, and the other
 * stores it and answers with a SEND_CHECK of the same type, each side marking RECEIVE_OK or
 * SEND_OK in connectStepList. OnRealTimeMessageReceived drops step messages whose type differs
 * from the current PVP_STATE, so setPvpState, which also clears every flag, is what advances the
 * match, while emoticons, live scores and CHECK_ENEMY are handled in any state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using LitJson;
using Random = UnityEngine.Random;


/// <summary>
/// Implements the platform's RealTimeMultiplayerListener, so the instance passed to CreateQuickGame
/// receives the room callbacks defined below.
/// </summary>
public class GPGSManager : RealTimeMultiplayerListener
{
    /// <summary>
    /// Created on the first getInstance call and then shared by every caller; nothing in this class
    /// replaces or clears it.
    /// </summary>
    private static GPGSManager _gpgsManager = null;
    public static GPGSManager getInstance()
    {
        if (_gpgsManager == null)
        {
            _gpgsManager = new GPGSManager();
        }
        return _gpgsManager;
    }

    public enum NEXT_EXCUTE
    {
        LEADERBOARD,
        ACHIEVEMENT,
        SAVE,
        LOAD,
        PVP,
        DELETE
    }

    public enum PVP_LEVEL
    {
        EASY,
        NORMAL,
        HARD
    }

    /// <summary>
    /// SEND carries a step's data; SEND_CHECK acknowledges a step and carries only reqtype and
    /// type.
    /// </summary>
    public enum PVP_REQUEST_TYPE
    {
        SEND,
        SEND_CHECK
    }

    /// <summary>
    /// The integer value of each state is sent as the "type" field and also indexes
    /// connectStepList, so the order must be kept. disconnectEnemy and disconnectPlayer compare
    /// with &gt;= READY_GAME, and only CONNECTING through COMPLETE_REQUEST_REMATCH (values 0 to 9)
    /// have list entries.
    /// </summary>
    public enum PVP_STATE
    {
        CONNECTING,
        INSERT_ROOM,
        CHECK_FIRST,
        FIX_FIRST,
        READY_GAME,
        PLAY_GAME,
        RESULT_POPUP,
        COMPLETE_RESULT_POPUP,
        REQUEST_REMATCH,         // 리매치 요청
        COMPLETE_REQUEST_REMATCH,   // 리매치 요청 완료
        CHECK_ENEMY,             // 상대 세이브 체크
        SEND_EMOTICON,              // send emoticon
        SEND_ENEMY_SCORE        // send realtime score
    }

    /// <summary>
    /// The two flags kept per setup step: SEND_OK once the opponent has acknowledged our message,
    /// and RECEIVE_OK once we have stored the opponent's message and acknowledged it.
    /// </summary>
    public enum REQUEST_STATE
    {
        SEND_OK,
        RECEIVE_OK
    }

    /// <summary>
    /// Only stored and exposed through nextExecute; null means no value is set.
    /// </summary>
    private NEXT_EXCUTE? _nextExecute = null;

    private bool _isLoginGPGS = false;
    private bool _isTryLogin = false;
    /// <summary>
    /// Lets OnPeersDisconnected run disconnectEnemy only once per match; initGPGS clears it.
    /// </summary>
    private bool _isLeftEnemy = false;
    private bool _isInitConnectTime = false;
    /// <summary>
    /// Reset to 0 by startQuickGame and by every received CHECK_ENEMY message; otherwise it changes
    /// only through checkDisconnectTime.
    /// </summary>
    private float _checkDisconnectTime = 0;


    public readonly int PVP_REWARD = 50;


    public readonly float REQUEST_DELAY = 0.5f;

    private PvpGameData _pvpData = new PvpGameData();
    private PlayerInfo _playerInfo = new PlayerInfo();
    private PlayerInfo _enemyInfo = new PlayerInfo();
    /// <summary>
    /// Holds one entry per PVP_STATE from CONNECTING to COMPLETE_REQUEST_REMATCH, and an entry's
    /// index is the integer value of the state it tracks. It is built on the first startQuickGame
    /// and reused afterwards.
    /// </summary>
    private List<Dictionary<REQUEST_STATE, bool>> _connectStepList = new List<Dictionary<REQUEST_STATE, bool>>();



    public NEXT_EXCUTE? nextExecute
    {
        set => _nextExecute = value;
        get => this._nextExecute;
    }


    public bool isLoginGPGS
    {
        set => _isLoginGPGS = value;
        get => this._isLoginGPGS;
    }

    public bool isTryLogin
    {
        set => _isTryLogin = value;
        get => this._isTryLogin;
    }

    public PvpGameData pvpData
    {
        set => _pvpData = value;
        get => this._pvpData;
    }

    public PlayerInfo playerInfo
    {
        set => _playerInfo = value;
        get => this._playerInfo;
    }


    public PlayerInfo enemyInfo
    {
        set => _enemyInfo = value;
        get => this._enemyInfo;
    }

    public List<Dictionary<REQUEST_STATE, bool>> connectStepList
    {
        set => _connectStepList = value;
        get => this._connectStepList;
    }


    public bool isInitConnectTime
    {
        set => _isInitConnectTime = value;
        get => this._isInitConnectTime;
    }

    public float checkDisconnectTime
    {
        set => _checkDisconnectTime = value;
        get => this._checkDisconnectTime;
    }

    /// <summary>
    /// Both conversion helpers use Encoding.Default, so the bytes written by sendMessage are
    /// decoded with the same encoding in OnRealTimeMessageReceived.
    /// </summary>
    string _byteToString(byte[] strByte)
    {
        return System.Text.Encoding.Default.GetString(strByte);
    }

    byte[] _stringToByte(string str)
    {
        return System.Text.Encoding.Default.GetBytes(str);
    }

    /// <summary>
    /// Always returns level 1 and speed 0.0; nothing random is involved.
    /// </summary>
    StageInfo _getRandomStage()
    {
        int level = 1;
        float speed = 0.0f;

        return new StageInfo(level, speed);
    }

    /// <summary>
    /// Sums the bytes of the text's UTF-16 little-endian encoding. For example, "AB" gives 0x41,
    /// 0x00, 0x42, 0x00, so 65 + 66 = 131. Order is lost, so "BA" gives the same value, and an
    /// empty string gives 0.
    /// </summary>
    public uint textToUInt(string text)
    {
        // 텍스트를 배열로 변한
        byte[] byteArr = System.Text.Encoding.Unicode.GetBytes(text);
        uint intValue = 0;
        // 배열의 모든 수를 더함
        for (var i = 0; i < byteArr.Length; ++i)
        {
            intValue += byteArr[i];
        }
        return intValue;
    }


    /// <summary>
    /// Prepares a new match and starts matchmaking. initGPGS must run first because it resets
    /// _pvpData, including pvpLevel, which is set only after it. The current mode is saved in
    /// previousSelectMode before switching to REALTIME.
    /// </summary>
    public void startQuickGame(GPGSManager.PVP_LEVEL pvpLevel, uint roomNumber = 0)
    {
        initGPGS();
        // The interstitial start time is stamped only when it is not already being tracked, so
        // repeated matches keep the first time.
        if (!GameData.getInstance().playData.isUpdatePvpInterstitial)
        {
            GameData.getInstance().playData.pvpInterstitialStartTime = Time.time;
            GameData.getInstance().playData.isUpdatePvpInterstitial = true;
        }
        _isInitConnectTime = false;
        _checkDisconnectTime = 0.0f;

        _pvpData.pvpLevel = pvpLevel;

        GameData.getInstance().previousSelectMode = GameData.getInstance().selectedMode;
        GameData.getInstance().selectedMode = GameData.MODE_ID.REALTIME;
        GameData.getInstance().getMainGame().setActiveGPGS(true);
        _pvpData.connectTime = 0.0f;
        // 리스트 처리
        if (_connectStepList.Count == 0)
        {
            for (int i = 0; i < Convert.ToInt32(PVP_STATE.COMPLETE_REQUEST_REMATCH) + 1; i++)
            {
                Dictionary<REQUEST_STATE, bool> _stateInfo = new Dictionary<REQUEST_STATE, bool>();
                _stateInfo[REQUEST_STATE.RECEIVE_OK] = false;
                _stateInfo[REQUEST_STATE.SEND_OK] = false;
                _connectStepList.Add(_stateInfo);
            }
        }
        else
        {
            for (int i = 0; i < _connectStepList.Count; i++)
            {
                _connectStepList[i][REQUEST_STATE.RECEIVE_OK] = false;
                _connectStepList[i][REQUEST_STATE.SEND_OK] = false;
            }
        }


        // Exactly one opponent, so the room holds two players and sendMessage's send-to-all
        // reaches only that opponent.
        uint minopponents = 1;
        uint maxopponents = 1;

        // roomNumber is passed as the variant argument, and this instance is registered to receive
        // the room callbacks.
        PlayGamesPlatform.Instance.RealTime.CreateQuickGame(minopponents, maxopponents, roomNumber, this);

    }

    /// <summary>
    /// Resets per-match state. The player's score and drop flag are reset only in REALTIME PVP.
    /// randomCount and stageLevel go back to -1 so new values are drawn, while other player fields
    /// such as userID and name are kept. The opponent goes through initPlayerInfo, and _pvpData is
    /// reset, which returns the state to CONNECTING.
    /// </summary>
    public void initGPGS()
    {
        if (GameData.getInstance().pvpType == GameData.PVP_TYPE.REALTIME)
        {
            _playerInfo.score = 0;
            _playerInfo.isDrop = false;
        }

        _playerInfo.randomCount = -1;
        _playerInfo.stageLevel = -1;
        _playerInfo.isConclusionResult = false;
        _playerInfo.isClear = null;

        _enemyInfo.initPlayerInfo();

        _pvpData.initPvpGameData();

        _isLeftEnemy = false;
    }

    /// <summary>
    /// Every step flag is cleared before the state changes, so a new step starts with no
    /// acknowledgements. Messages for the old step are then dropped by the state filter in
    /// OnRealTimeMessageReceived.
    /// </summary>
    public void setPvpState(GPGSManager.PVP_STATE pvpState)
    {
        for (int i = 0; i < _connectStepList.Count; i++)
        {
            _connectStepList[i][REQUEST_STATE.RECEIVE_OK] = false;
            _connectStepList[i][REQUEST_STATE.SEND_OK] = false;
        }
        _pvpData.pvpState = pvpState;

        Debug.Log("GPGS SET PVP STATE = " + pvpState);
    }

    /// <summary>
    /// Step INSERT_ROOM sends the player's train, win and lose counts, userID and name. All values
    /// travel as strings, and the receiver converts them back.
    /// </summary>
    public void sendInsertRoom()
    {
        JsonData data = new JsonData();
        string reqType = Convert.ToInt32(PVP_REQUEST_TYPE.SEND).ToString();
        string type = Convert.ToInt32(PVP_STATE.INSERT_ROOM).ToString();
        string trainType = GameData.getInstance().selectedTrain.ToString();
        string winCount = GameData.getInstance().playData.pvpWinCount.ToString();
        string loseCount = GameData.getInstance().playData.pvpLoseCount.ToString();
        string userID = playerInfo.userID;
        string name = playerInfo.name;

        data["reqtype"] = reqType;
        data["type"] = type;
        data["train"] = trainType;
        data["win"] = winCount;
        data["lose"] = loseCount;
        data["userid"] = userID;
        data["name"] = name;
        Debug.Log("GPGS SEND PLAYER INFO TRAIN = " + trainType + "   PLAYER NAME = " + name);

        sendMessage(data.ToJson());
    }

    public void sendCheckFirst()
    {
        JsonData data = new JsonData();
        string reqType = Convert.ToInt32(PVP_REQUEST_TYPE.SEND).ToString();
        string type = Convert.ToInt32(PVP_STATE.CHECK_FIRST).ToString();
        // The count is drawn once, from 1 to 9999 because int Random.Range excludes its maximum.
        // It is kept while randomCount is not -1, so resending during the step repeats the same
        // value until initGPGS sets it back to -1.
        if (_playerInfo.randomCount == -1)
        {
            _playerInfo.randomCount = Random.Range(1, 10000);//보낸다
        }
        string count = _playerInfo.randomCount.ToString();

        data["reqtype"] = reqType;
        data["type"] = type;
        data["count"] = count;
        Debug.Log("GPGS SEND CHECK FIRST COUNT = " + count);

        sendMessage(data.ToJson());
    }

    public void sendFixFirst()
    {
        JsonData data = new JsonData();
        string reqType = Convert.ToInt32(PVP_REQUEST_TYPE.SEND).ToString();
        string type = Convert.ToInt32(PVP_STATE.FIX_FIRST).ToString();
        // bool.ToString gives "True" or "False", which Convert.ToBoolean parses on the receiving
        // side.
        string isFirst = playerInfo.isFirst.ToString();

        data["reqtype"] = reqType;
        data["type"] = type;
        data["isfirst"] = isFirst;
        Debug.Log("GPGS SEND FIX IS FIRST = " + isFirst);

        sendMessage(data.ToJson());
    }

    /// <summary>
    /// Step READY_GAME: only the first player chooses the stage, and only while neither side has a
    /// result for the round (isClear null). The choice is cached in playerInfo.stageLevel, so
    /// repeated sends use the same stage until initGPGS resets it to -1, and it is also copied into
    /// pvpData.
    /// </summary>
    public void sendReadyGame()
    {
        JsonData data = new JsonData();
        string reqType = Convert.ToInt32(PVP_REQUEST_TYPE.SEND).ToString();
        string type = Convert.ToInt32(PVP_STATE.READY_GAME).ToString();
        string stage = String.Empty;
        string speed = String.Empty;

        if (playerInfo.isClear == null && enemyInfo.isClear == null)
        {
            if (playerInfo.isFirst)
            {
                PvpGameData pvpGameData = pvpData;
                PVP_LEVEL level = pvpGameData.pvpLevel;
                int stageLevel = playerInfo.stageLevel;
                float stageSpeed = playerInfo.stageSpeed;

                Debug.Log("GPGS SEND READY GAME   NOW STAGE LEVEL = " + stageLevel + "   NOW STAGE SPEED = " + stageSpeed);
                // -1 means no stage has been chosen yet, so one is picked for the difficulty, with
                // a speed taken from pvpData.speedLevel; for example, EASY with speedLevel 0 gives
                // speed 0.303.
                if (stageLevel == -1)
                {
                    stageLevel = Convert.ToInt32(getPvpRandomStage(level));
                    stageSpeed = getPvpStageSpeed(level, pvpGameData.speedLevel);
                    playerInfo.stageLevel = stageLevel;
                    playerInfo.stageSpeed = stageSpeed;
                }
                stage = stageLevel.ToString();
                // Invariant culture keeps '.' as the decimal separator, matching the
                // InvariantCulture parse on the receiver whatever either device's locale is.
                speed = stageSpeed.ToString(System.Globalization.CultureInfo.InvariantCulture);
                pvpGameData.stageLevel = stageLevel;
                pvpGameData.stageSpeed = stageSpeed;

                Debug.Log("GPGS SEND READY GAME   STAGE LEVEL = " + stageLevel + "   STAGE SPEED = " + stageSpeed);
            }
        }

        // String.Empty here means the first-player branch did not run, so stage "1" with the
        // STAGE_1 speed is sent. A receiver applies stage values only when it is not first and
        // neither side has a result.
        if (stage == String.Empty)
        {
            stage = "1";
            speed = GameData.getInstance().getStageModeSpeed(GameData.MODE_STAGE_ID.STAGE_1).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        data["reqtype"] = reqType;
        data["type"] = type;
        data["stage"] = stage;
        data["speed"] = speed;

        sendMessage(data.ToJson());
    }

    /// <summary>
    /// Sends the round result as "isclear" under PLAY_GAME; in TURNBASE, a receiver that is not
    /// first stores it and runs the enemy drop action on False.
    /// </summary>
    public void sendPlayGameResult(bool isClear)
    {
        JsonData data = new JsonData();
        string reqType = Convert.ToInt32(PVP_REQUEST_TYPE.SEND).ToString();
        string type = Convert.ToInt32(PVP_STATE.PLAY_GAME).ToString();
        string isClearStr = isClear.ToString();

        data["reqtype"] = reqType;
        data["type"] = type;
        data["isclear"] = isClearStr;

        sendMessage(data.ToJson());
    }

    /// <summary>
    /// Sends a COMPLETE_RESULT_POPUP message; a receiver in that state calls rematchEnemy on its
    /// result popup and acknowledges with SEND_CHECK.
    /// </summary>
    public void sendRequestRematch()
    {
        JsonData data = new JsonData();
        string reqType = Convert.ToInt32(PVP_REQUEST_TYPE.SEND).ToString();
        string type = Convert.ToInt32(PVP_STATE.COMPLETE_RESULT_POPUP).ToString();

        data["reqtype"] = reqType;
        data["type"] = type;

        Debug.Log("GPGS SEND REQUEST REMATCH");
        sendMessage(data.ToJson());
    }

    /// <summary>
    /// Sent as a SEND_CHECK. Any receiver resets its _checkDisconnectTime whatever its state, and
    /// no step flag is touched because CHECK_ENEMY has no entry in connectStepList.
    /// </summary>
    public void sendCheckEnemy()
    {
        sendCheck(PVP_STATE.CHECK_ENEMY);
    }

    public void sendResultPopup()
    {
        JsonData data = new JsonData();
        string reqType = Convert.ToInt32(PVP_REQUEST_TYPE.SEND).ToString();
        string type = Convert.ToInt32(PVP_STATE.RESULT_POPUP).ToString();

        data["reqtype"] = reqType;
        data["type"] = type;

        Debug.Log("GPGS SEND RESULT POPUP");
        sendMessage(data.ToJson());
    }

    /// <summary>
    /// Sends nothing. It resets the round: play count, results, win and draw flags, and in REALTIME
    /// both scores and drop flags. It then moves to READY_GAME through setPvpState, which clears
    /// all step flags.
    /// </summary>
    public void sendRematch()
    {
        _pvpData.playCount = 0;

        _playerInfo.isClear = null;
        _playerInfo.isConclusionResult = false;
        _enemyInfo.isClear = null;
        _enemyInfo.isConclusionResult = false;

        _pvpData.isDraw = false;
        _pvpData.isWin = false;
        if (GameData.getInstance().pvpType == GameData.PVP_TYPE.REALTIME)
        {
            _enemyInfo.score = 0;
            _enemyInfo.isDrop = false;

            _playerInfo.score = 0;
            _playerInfo.isDrop = false;
        }


        Debug.Log("GPGS PLAY REMATCH");
        setPvpState(GPGSManager.PVP_STATE.READY_GAME);
    }

    /// <summary>
    /// The emoticon's enum value travels as "sequence", and the receiver shows it in any state,
    /// choosing the realtime or the turn-based top UI by pvpType.
    /// </summary>
    public void sendPlayGameEmoticon(GameData.EMOTICON_TYPE emoticonType)
    {
        JsonData data = new JsonData();
        string reqType = Convert.ToInt32(PVP_REQUEST_TYPE.SEND).ToString();
        string type = Convert.ToInt32(GPGSManager.PVP_STATE.SEND_EMOTICON).ToString();
        string sequence = Convert.ToInt32(emoticonType).ToString();


        data["reqtype"] = reqType;
        data["type"] = type;
        data["sequence"] = sequence;
        sendMessage(data.ToJson());
    }

    /// <summary>
    /// Acknowledges a step with the same type as the message being answered, but with reqtype
    /// SEND_CHECK, so the receiver sets SEND_OK instead of reading data.
    /// </summary>
    public void sendCheck(PVP_STATE pvpState)
    {
        JsonData data = new JsonData();
        string reqType = Convert.ToInt32(PVP_REQUEST_TYPE.SEND_CHECK).ToString();
        string type = Convert.ToInt32(pvpState).ToString();

        data["reqtype"] = reqType;
        data["type"] = type;

        sendMessage(data.ToJson());
    }

    /// <summary>
    /// Live REALTIME score update. The state code is 0 while this player is still playing, 1 once
    /// this player has dropped, and 2 once both have; a nonzero state argument overrides this. A
    /// receiver of 2 marks both players dropped and replies with its own score and code 3, and a
    /// receiver of 3 opens the result popup, so a side that sends 2 ends up showing the result
    /// popup.
    /// </summary>
    public void sendEnemyScore(int score, bool isDrop, int state = 0)
    {
        JsonData data = new JsonData();
        int _state = 0;
        if (state != 0)
        {
            _state = state;
        }
        else
        {
            // Both drop flags are checked first; a drop by the opponent alone leaves the code at
            // 0.
            if (_playerInfo.isDrop && _enemyInfo.isDrop)
            {
                _state = 2;
            }
            else if (_playerInfo.isDrop)
            {
                _state = 1;
            }
        }
        string reqType = Convert.ToInt32(PVP_REQUEST_TYPE.SEND).ToString();
        string type = Convert.ToInt32(GPGSManager.PVP_STATE.PLAY_GAME).ToString();
        string _score = score.ToString();
        string stateText = _state.ToString();

        data["reqtype"] = reqType;
        data["type"] = type;
        data["score"] = _score;
        data["state"] = stateText;

        sendMessage(data.ToJson());
    }

    /// <summary>
    /// Every message is sent reliably to all other participants.
    /// </summary>
    public void sendMessage(string message)
    {
        byte[] data = _stringToByte(message);
        bool reliable = true;

        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(reliable, data);
    }

    /// <summary>
    /// Reacts to the opponent leaving according to the current state, then leaves the room. Because
    /// RESULT_POPUP is tested first, the &gt;= READY_GAME branch covers READY_GAME, PLAY_GAME and
    /// every later state, relying on the enum's order. That branch stops the game, opens the result
    /// popup for round playCount + 1 and tells it the enemy left. Before READY_GAME, the matching
    /// popup closes with an enemy-left message.
    /// </summary>
    public void disconnectEnemy()
    {
        if (_pvpData.pvpState == PVP_STATE.RESULT_POPUP)
        {
            GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().pvpResultUI.GetComponent<PvpResultPopupManager>().leaveEnemy();
        }
        else if (_pvpData.pvpState >= PVP_STATE.READY_GAME)
        {
            GameData.getInstance().isStartGame = false;
            GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().pvpResultUI.SetActive(true);
            GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().pvpResultUI.GetComponent<PvpResultPopupManager>().initPvpResultPopup(_pvpData.playCount + 1, true, false, true);
            GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().pvpResultUI.GetComponent<PvpResultPopupManager>().leaveEnemy();
        }
        else
        {
            GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().pvpUI.GetComponent<PvpPopupManager>().onClose();
            GameData.getInstance().getMainGame().showPopup(PopupManager.POPUP_TYPE.OK, LanguageManager.getInstance().getEnemyLeaveRoom());
        }
        Debug.Log("GPGS DISCONNECT ENEMY");
        leaveRoom();
    }

    /// <summary>
    /// Same structure as disconnectEnemy, for the local player leaving. It uses the opposite flag
    /// pattern for the result popup and shows no message popup before READY_GAME.
    /// </summary>
    public void disconnectPlayer()
    {
        if (_pvpData.pvpState == PVP_STATE.RESULT_POPUP)
        {
            GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().pvpResultUI.GetComponent<PvpResultPopupManager>().leavePlayer();
        }
        else if (_pvpData.pvpState >= PVP_STATE.READY_GAME)
        {
            GameData.getInstance().isStartGame = false;
            GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().pvpResultUI.SetActive(true);
            GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().pvpResultUI.GetComponent<PvpResultPopupManager>().initPvpResultPopup(_pvpData.playCount + 1, false, true, false);
            GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().pvpResultUI.GetComponent<PvpResultPopupManager>().leavePlayer();
        }
        else
        {
            GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().pvpUI.GetComponent<PvpPopupManager>().onClose();
        }
        Debug.Log("GPGS DISCONNECT PLAYER");
        leaveRoom();
    }

    /// <summary>
    /// Turns off GPGS mode in the main game before asking the platform to leave; OnLeftRoom only
    /// logs.
    /// </summary>
    public void leaveRoom()
    {
        Debug.Log("GPGS ON LEAVE ROOM");
        GameData.getInstance().getMainGame().setActiveGPGS(false);
        PlayGamesPlatform.Instance.RealTime.LeaveRoom();
    }

    /// <summary>
    /// Acts only while matching is in progress: it closes the matching popup, shows the disconnect
    /// message and leaves the room. Otherwise it does nothing.
    /// </summary>
    public void GPGSDisconnect()
    {
        if (GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().pvpUI.GetComponent<PvpPopupManager>().isStartMatching)
        {
            GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().pvpUI.GetComponent<PvpPopupManager>().onClose();
            GameData.getInstance().getMainGame().showPopup(PopupManager.POPUP_TYPE.OK, LanguageManager.getInstance().getTranslateMessage(GameData.TRANSLATE_MESSAGE_TYPE.DISCONNECT));
            leaveRoom();
        }
    }

    public void OnRoomSetupProgress(float percent)
    {

    }

    /// <summary>
    /// Moves straight to INSERT_ROOM without setPvpState, so the flags are the ones cleared by
    /// startQuickGame. A failed connection leaves the state at CONNECTING.
    /// </summary>
    public void OnRoomConnected(bool success)
    {
        Debug.Log("GPGS ON ROOM CONNECTED = " + success);
        if (success)
        {
            _pvpData.pvpState = PVP_STATE.INSERT_ROOM;
        }

    }
    public void OnLeftRoom()
    {
        Debug.Log("GPGS ON LEFT ROOM");
    }
    public void OnParticipantLeft(Participant participant)
    {

    }
    public void OnPeersConnected(string[] participantIds)
    {
    }
    /// <summary>
    /// Any peer disconnect is treated as the opponent leaving; the flag keeps repeated callbacks
    /// from running disconnectEnemy and leaveRoom again.
    /// </summary>
    public void OnPeersDisconnected(string[] participantIds)
    {
        if (!_isLeftEnemy)
        {
            disconnectEnemy();
            _isLeftEnemy = true;
        }
    }


    /// <summary>
    /// Linear search over the keys of trainInfoDic, logging each comparison; an empty table returns
    /// false.
    /// </summary>
    bool _existTrain(string trainID)
    {

        foreach (KeyValuePair<string, GameData.TrainInfo> item in GameData.getInstance().trainInfoDic)
        {
            Debug.Log("GPGS EXIST TRAIN = " + item.Key + "   ENEMY TRAIN = " + trainID);
            if (item.Key == trainID)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Handles every incoming message in a fixed order. CHECK_ENEMY, emoticons and REALTIME live
    /// scores are processed whatever the current state, and then anything whose type differs from
    /// _pvpData.pvpState is dropped. A matching setup step either records an acknowledgement
    /// (SEND_CHECK sets SEND_OK) or stores the opponent's data, answers with sendCheck and sets
    /// RECEIVE_OK. A repeated SEND is stored and acknowledged again.
    /// </summary>
    public void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data)
    {
        string message = _byteToString(data);

        // Every field is read as a string and converted, matching the string values the send
        // methods write.
        JsonData recvData = JsonMapper.ToObject(message);
        PVP_REQUEST_TYPE requestType = (PVP_REQUEST_TYPE)Convert.ToInt32(recvData["reqtype"].ToString());
        PVP_STATE pvpState = (PVP_STATE)Convert.ToInt32(recvData["type"].ToString());

        // Any CHECK_ENEMY message resets the timer, whatever the current state or reqtype.
        if (pvpState == PVP_STATE.CHECK_ENEMY)
        {
            _checkDisconnectTime = 0.0f;
        }

        if (pvpState == PVP_STATE.SEND_EMOTICON)
        {
            string sequence = recvData["sequence"].ToString();
            GameData.EMOTICON_TYPE emoticonType = (GameData.EMOTICON_TYPE)Convert.ToInt32(sequence);


            Debug.Log("GPGS RECEIVE EMOTICON = " + emoticonType);
            if (GameData.getInstance().pvpType == GameData.PVP_TYPE.REALTIME)
            {
                GameData.getInstance().getMainGame().getRealtimePvpTopUI().GetComponent<PvpRealtimeGameUIManager>().playEnemyEmoticon(_enemyInfo.trainID, emoticonType);
            }
            else
            {
                GameData.getInstance().getMainGame().getPvpTopUI().GetComponent<PvpGameUIManager>().playEnemyEmoticon(_enemyInfo.trainID, emoticonType);
            }
        }

        // REALTIME score updates are handled before the state filter, so they are applied even
        // when the local state is not PLAY_GAME.
        if (GameData.getInstance().pvpType == GameData.PVP_TYPE.REALTIME)
        {
            if (pvpState == PVP_STATE.PLAY_GAME)
            {
                string score = recvData["score"].ToString();
                string state = recvData["state"].ToString();
                int _score = Convert.ToInt32(score);
                int enemyState = Convert.ToInt32(state);
                _enemyInfo.score = _score;

                // Codes 0 and 1 update the shown enemy score, with 1 marking the enemy dropped.
                // Code 2 makes this side mark both players dropped and reply with its own score
                // and code 3. Code 3 opens the result popup.
                if (enemyState == 0)
                {
                    GameData.getInstance().getMainGame().getRealtimePvpTopUI().GetComponent<PvpRealtimeGameUIManager>().setEnemyScore(_score, false);
                }
                else if (enemyState == 1)
                {
                    GameData.getInstance().getMainGame().getRealtimePvpTopUI().GetComponent<PvpRealtimeGameUIManager>().setEnemyScore(_score, true);
                }
                else if (enemyState == 2)
                {
                    _playerInfo.isDrop = true;
                    _enemyInfo.isDrop = true;
                    sendEnemyScore(GameData.getInstance().getMainGame().getScore(), true, 3);
                }
                else if (enemyState == 3)
                {
                    GameData.getInstance().getMainGame().showRealtimePvpResultPopup();
                }
            }
        }

        // Step messages for any other state are ignored, so an early or late message for another
        // step changes nothing.
        if (_pvpData.pvpState != pvpState)
        {
            return;
        }


        if (pvpState == PVP_STATE.INSERT_ROOM)
        {
            if (requestType == PVP_REQUEST_TYPE.SEND_CHECK)
            {
                _connectStepList[Convert.ToInt32(pvpState)][REQUEST_STATE.SEND_OK] = true;

                Debug.Log("GPGS RECEIVE CHECK COMPLETE INSERT ROOM");
            }
            else
            {
                string train = recvData["train"].ToString();
                string win = recvData["win"].ToString();
                string lose = recvData["lose"].ToString();
                string userID = recvData["userid"].ToString();
                string name = recvData["name"].ToString();

                // An unknown train id falls back to TRAIN_ID.update, so Enum.Parse only sees ids
                // present in the local train table.
                if (!_existTrain(train))
                {
                    _enemyInfo.trainID = GameData.TRAIN_ID.update;
                }
                else
                {
                    _enemyInfo.trainID = (GameData.TRAIN_ID)System.Enum.Parse(typeof(GameData.TRAIN_ID), train);
                }

                _enemyInfo.winCount = Convert.ToInt32(win);
                _enemyInfo.loseCount = Convert.ToInt32(lose);
                _enemyInfo.userID = userID;
                _enemyInfo.name = name;

                Debug.Log("GPGS RECEIVE INSERT ROOM TRAIN = " + train + "   PLAYER NAME = " + name);

                // Acknowledges the data, refreshes the opponent shown in the match panel, and then
                // marks the step received.
                sendCheck(pvpState);
                GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().pvpUI.GetComponent<PvpPopupManager>().pvpMatchPanel.GetComponent<PvpPopupMatchManager>().updateEnemyInfo();
                _connectStepList[Convert.ToInt32(pvpState)][REQUEST_STATE.RECEIVE_OK] = true;
            }
        }
        else if (pvpState == PVP_STATE.CHECK_FIRST)
        {
            if (requestType == PVP_REQUEST_TYPE.SEND_CHECK)
            {
                _connectStepList[Convert.ToInt32(pvpState)][REQUEST_STATE.SEND_OK] = true;

                Debug.Log("GPGS RECEIVE CHECK COMPLETE FIRST");
            }
            else
            {
                string count = recvData["count"].ToString();
                _enemyInfo.randomCount = Convert.ToInt32(count);

                Debug.Log("GPGS RECEIVE CHECK FIRST COUNT = " + count);

                sendCheck(pvpState);
                _connectStepList[Convert.ToInt32(pvpState)][REQUEST_STATE.RECEIVE_OK] = true;
            }
        }
        else if (pvpState == PVP_STATE.FIX_FIRST)
        {
            if (requestType == PVP_REQUEST_TYPE.SEND_CHECK)
            {
                _connectStepList[Convert.ToInt32(pvpState)][REQUEST_STATE.SEND_OK] = true;

                Debug.Log("GPGS RECEIVE CHECK COMPLETE FIX FIRST");
            }
            else
            {
                string isFirst = recvData["isfirst"].ToString();
                _enemyInfo.isFirst = Convert.ToBoolean(isFirst);
                Debug.Log("GPGS RECEIVE FIX IS FIRST = " + isFirst);

                sendCheck(pvpState);
                _connectStepList[Convert.ToInt32(pvpState)][REQUEST_STATE.RECEIVE_OK] = true;
            }
        }
        else if (pvpState == PVP_STATE.READY_GAME)
        {
            if (requestType == PVP_REQUEST_TYPE.SEND_CHECK)
            {
                _connectStepList[Convert.ToInt32(pvpState)][REQUEST_STATE.SEND_OK] = true;

                Debug.Log("GPGS RECEIVE CHECK COMPLETE READY GAME");
            }
            else
            {
                // Only the side that is not first takes the stage and speed, and only while
                // neither side has a round result; the first side just acknowledges.
                if (!playerInfo.isFirst)
                {
                    string stage = recvData["stage"].ToString();
                    string speed = recvData["speed"].ToString();

                    if (playerInfo.isClear == null && enemyInfo.isClear == null)
                    {
                        _pvpData.stageLevel = Convert.ToInt32(stage);
                        _pvpData.stageSpeed = Convert.ToSingle(speed, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    Debug.Log("GPGS RECEIVE READY GAME   STAGE = " + stage + "   SPEED = " + speed);
                }

                sendCheck(pvpState);
                _connectStepList[Convert.ToInt32(pvpState)][REQUEST_STATE.RECEIVE_OK] = true;
            }
        }
        else if (pvpState == PVP_STATE.PLAY_GAME)
        {
            // PLAY_GAME sets no step flags; acknowledgements are only logged.
            if (requestType == PVP_REQUEST_TYPE.SEND_CHECK)
            {
                Debug.Log("GPGS RECEIVE CHECK COMPLETE PLAY GAME");
            }
            else
            {
                if (GameData.getInstance().pvpType == GameData.PVP_TYPE.TURNBASE)
                {
                    if (playerInfo.isFirst)
                    {
                        string train = recvData["train"].ToString();
                        string sequence = recvData["sequence"].ToString();
                        GameData.TRAIN_ID enemyTrain = (GameData.TRAIN_ID)Convert.ToInt32(train);
                        int turn = Convert.ToInt32(sequence);
                    }
                    else
                    {
                        // In TURNBASE, the side that is not first records the opponent's round
                        // result, and a False result plays the enemy drop action.
                        bool isClear = Convert.ToBoolean(recvData["isclear"].ToString());
                        _enemyInfo.isClear = isClear;
                        if (!_enemyInfo.isClear.Value)
                        {
                            GameData.getInstance().getMainGame().runEnemyDropAction();
                        }

                        Debug.Log("GPGS RECEIVE PLAY GAME ENEMY IS CLEAR = " + isClear);
                    }
                }
            }
        } // end play game
        else if (pvpState == PVP_STATE.RESULT_POPUP)
        {
            if (requestType == PVP_REQUEST_TYPE.SEND_CHECK)
            {
                _connectStepList[Convert.ToInt32(pvpState)][REQUEST_STATE.SEND_OK] = true;

                Debug.Log("GPGS RECEIVE CHECK RESULT POPUP");
            }
            else
            {
                Debug.Log("GPGS RECEIVE RESULT POPUP");
                // Here RECEIVE_OK is set before the acknowledgement is sent, the reverse of the
                // earlier steps; both happen in the same call.
                _connectStepList[Convert.ToInt32(pvpState)][REQUEST_STATE.RECEIVE_OK] = true;
                sendCheck(pvpState);
            }
        }
        else if (pvpState == PVP_STATE.COMPLETE_RESULT_POPUP)
        {
            if (requestType == PVP_REQUEST_TYPE.SEND_CHECK)
            {
                _connectStepList[Convert.ToInt32(pvpState)][REQUEST_STATE.SEND_OK] = true;

                Debug.Log("GPGS RECEIVE CHECK RESULT POPUP");
            }
            else
            {
                Debug.Log("GPGS RECEIVE RESULT POPUP");
                _connectStepList[Convert.ToInt32(pvpState)][REQUEST_STATE.RECEIVE_OK] = true;
                // The opponent has asked for a rematch (see sendRequestRematch), so the result
                // popup is told before the acknowledgement goes out.
                GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().pvpResultUI.GetComponent<PvpResultPopupManager>().rematchEnemy();
                sendCheck(pvpState);
            }
        }
    }

    //PVP LEVEL INFO START
    // PVP 경험치 정보


    public int getPvpTierMaxExp(int level)
    {
        // The index is level - 1, so level must be 1 to 15. Each entry equals the win count at
        // which getPvpTierLevel reaches that level; for example, level 4 gives 100.
        int[] tierMaxExp = { 0, 20, 40, 100, 180, 280, 420, 580, 760, 980, 1220, 1480, 1780, 2100, 2440 };

        return tierMaxExp[level - 1];
    }

    /**
     * 전체 승리횟수로 단계 정보에 따른 단계 레벨 리턴
     */
    public int getPvpTierLevel(int winCount)
    {
        // Thresholds are checked from the top down and match getPvpTierMaxExp. For example, 150
        // wins fails every test down to >= 100 and returns 4. Any count below 20, including
        // negative ones, returns 1.
        int level = 1;
        if (winCount >= 2440)
        {
            level = 15;
        }
        else if (winCount >= 2100)
        {
            level = 14;
        }
        else if (winCount >= 1780)
        {
            level = 13;
        }
        else if (winCount >= 1480)
        {
            level = 12;
        }
        else if (winCount >= 1220)
        {
            level = 11;
        }
        else if (winCount >= 980)
        {
            level = 10;
        }
        else if (winCount >= 760)
        {
            level = 9;
        }
        else if (winCount >= 580)
        {
            level = 8;
        }
        else if (winCount >= 420)
        {
            level = 7;
        }
        else if (winCount >= 280)
        {
            level = 6;
        }
        else if (winCount >= 180)
        {
            level = 5;
        }
        else if (winCount >= 100)
        {
            level = 4;
        }
        else if (winCount >= 40)
        {
            level = 3;
        }
        else if (winCount >= 20)
        {
            level = 2;
        }

        return level;
    }

    /// <summary>
    /// Random.Range with int arguments excludes its maximum, so EASY picks stages 2 to 19, NORMAL
    /// 10 to 34 and any other level 30 to 69. The number is cast straight to MODE_STAGE_ID.
    /// </summary>
    public GameData.MODE_STAGE_ID getPvpRandomStage(PVP_LEVEL pvpLevel)
    {
        int stageLevel = 0;

        // 스테이지 정보
        if (pvpLevel == PVP_LEVEL.EASY)
        {
            stageLevel = Random.Range(2, 20);
        }
        else if (pvpLevel == PVP_LEVEL.NORMAL)
        {
            stageLevel = Random.Range(10, 35);
        }
        else
        {
            stageLevel = Random.Range(30, 70);
        }

        return (GameData.MODE_STAGE_ID)stageLevel;
    }

    /// <summary>
    /// Looks up speedLevel in the difficulty's table; past the end, each extra level subtracts
    /// 0.002 from the last entry. For EASY, speedLevel 14 gives 0.183 - (14 - 11) * 0.002 = 0.177.
    /// The last table has 10 entries, so its extrapolation starts after index 9.
    /// </summary>
    public float getPvpStageSpeed(PVP_LEVEL pvpLevel, int speedLevel)
    {
        List<float> speedList;
        float stageSpeed = 0.0f;

        /***
     * 제 1. 하늘 궤도 - 2스테이지 ~ 19스테이지
     * 랜덤속도 레벨 1~12
     * 0.303f, 0.293f, 0.283f, 0.253f, 0.236f, 0.22f, 0.206f, 0.198f, 0.19f, 0.187f, 0.185f, 0.183f
     * 
     */

        // 스테이지 정보
        if (pvpLevel == PVP_LEVEL.EASY)
        {
            speedList = new List<float> { 0.303f, 0.293f, 0.283f, 0.253f, 0.236f, 0.22f, 0.206f, 0.198f, 0.19f, 0.187f, 0.185f, 0.183f };
            if (speedLevel < speedList.Count)
            {
                stageSpeed = speedList[speedLevel];
            }
            else
            {
                stageSpeed = speedList[speedList.Count - 1] - (speedLevel - (speedList.Count - 1)) * 0.002f;
            }
        }
        /***
         * 제 2. 저녁해 궤도 - 10스테이지 ~ 34스테이지 (PVP만)
         * 랜덤속도 레벨 1~12 
         * 0.253f, 0.228f, 0.206f, 0.198f, 0.19f, 0.186f, 0.182f, 0.178f, 0.174f, 0.17f, 0.168f, 0.166f
         */
        else if (pvpLevel == PVP_LEVEL.NORMAL)
        {
            speedList = new List<float> { 0.253f, 0.228f, 0.206f, 0.198f, 0.19f, 0.186f, 0.182f, 0.178f, 0.174f, 0.17f, 0.168f, 0.166f };
            if (speedLevel < speedList.Count)
            {
                stageSpeed = speedList[speedLevel];
            }
            else
            {
                stageSpeed = speedList[speedList.Count - 1] - (speedLevel - (speedList.Count - 1)) * 0.002f;
            }

        }
        /***
         * 제 3. 심야별 궤도 - 30스테이지 ~ 69스테이지
         * 랜덤속도 레벨 1~10
         * 0.187f, 0.183f, 0.179f, 0.175f, 0.171f, 0.167f, 0.163f, 0.159f, 0.155f, 0.151f
         */
        else
        {
            speedList = new List<float> { 0.187f, 0.183f, 0.179f, 0.175f, 0.171f, 0.167f, 0.163f, 0.159f, 0.155f, 0.151f };
            if (speedLevel < speedList.Count)
            {
                stageSpeed = speedList[speedLevel];
            }
            else
            {
                stageSpeed = speedList[speedList.Count - 1] - (speedLevel - (speedList.Count - 1)) * 0.002f;
            }
        }

        return stageSpeed;
    }

    //PVP LEVEL END

    public class StageInfo
    {
        /// <summary>
        /// Stores the level and speed only; the class exposes no way to read them.
        /// </summary>
        private int _level;
        private float _speed;

        public StageInfo(int level, float speed)
        {
            _level = level;
            _speed = speed;
        }
    }

    /// <summary>
    /// Per-match data: the current step state, round count, chosen difficulty, stage and speed, and
    /// result flags. The constructor runs initPvpGameData, so a new instance starts at CONNECTING
    /// with stage 1 and speed level 0.
    /// </summary>
    public class PvpGameData
    {
        private PVP_STATE _pvpState;
        private int _playCount;

        private int _speedLevel;
        private int _stageLevel;
        private float _stageSpeed;
        private float _connectTime;
        private PVP_LEVEL _pvpLevel;
        private int _playerWinCount;
        private int _playerLoseCount;
        private bool _isUsePvpTicket;
        private bool _isFriendPvp;
        private bool _isWin;
        private bool _isDraw;

        public PvpGameData()
        {
            initPvpGameData();
        }

        public PVP_STATE pvpState
        {
            set => _pvpState = value;
            get => this._pvpState;
        }

        public int playCount
        {
            set => _playCount = value;
            get => this._playCount;
        }

        public int speedLevel
        {
            set => _speedLevel = value;
            get => this._speedLevel;
        }

        public int stageLevel
        {
            set => _stageLevel = value;
            get => this._stageLevel;
        }

        public float stageSpeed
        {
            set => _stageSpeed = value;
            get => this._stageSpeed;
        }

        public float connectTime
        {
            set => _connectTime = value;
            get => this._connectTime;
        }

        public PVP_LEVEL pvpLevel
        {
            set => _pvpLevel = value;
            get => this._pvpLevel;
        }

        public int playerWinCount
        {
            set => _playerWinCount = value;
            get => this._playerWinCount;
        }

        public int playerLoseCount
        {
            set => _playerLoseCount = value;
            get => this._playerLoseCount;
        }

        public bool isUsePvpTicket
        {
            set => _isUsePvpTicket = value;
            get => this._isUsePvpTicket;
        }

        public bool isFriendPvp
        {
            set => _isFriendPvp = value;
            get => this._isFriendPvp;
        }

        public bool isWin
        {
            set => _isWin = value;
            get => this._isWin;
        }

        public bool isDraw
        {
            set => _isDraw = value;
            get => this._isDraw;
        }

        /// <summary>
        /// initGPGS calls this for every new match, which is why startQuickGame sets pvpLevel only
        /// afterwards.
        /// </summary>
        public void initPvpGameData()
        {
            _pvpState = GPGSManager.PVP_STATE.CONNECTING;
            _playCount = 0;
            _speedLevel = 0;
            _stageLevel = 1;
            _stageSpeed = 0.0f;
            _connectTime = 0.0f;
            _pvpLevel = GPGSManager.PVP_LEVEL.EASY;
            _playerWinCount = 0;
            _playerLoseCount = 0;
            _isUsePvpTicket = false;
            _isFriendPvp = false;
            _isWin = false;
            _isDraw = false;
        }
    }

    /// <summary>
    /// Used for both the local player and the opponent. -1 in randomCount and stageLevel means not
    /// yet chosen, and a null isClear means no result for the current round.
    /// </summary>
    public class PlayerInfo
    {
        private GameData.TRAIN_ID _trainID;
        private string _userID;
        private bool _isFirst;
        private int _randomCount;
        private int _winCount;
        private int _loseCount;
        private string _name;
        private bool _isConclusionResult;
        private int _score;
        private int _stageLevel;
        private float _stageSpeed;
        private bool _isDrop;
        private bool? _isClear;

        public PlayerInfo()
        {
            initPlayerInfo();
        }

        public GameData.TRAIN_ID trainID
        {
            set => _trainID = value;
            get => this._trainID;
        }

        public string userID
        {
            set => _userID = value;
            get => this._userID;
        }

        public bool isFirst
        {
            set => _isFirst = value;
            get => this._isFirst;
        }

        public int randomCount
        {
            set => _randomCount = value;
            get => this._randomCount;
        }

        public int winCount
        {
            set => _winCount = value;
            get => this._winCount;
        }

        public int loseCount
        {
            set => _loseCount = value;
            get => this._loseCount;
        }

        public string name
        {
            set => _name = value;
            get => this._name;
        }

        public bool isConclusionResult
        {
            set => _isConclusionResult = value;
            get => this._isConclusionResult;
        }

        public int score
        {
            set => _score = value;
            get => this._score;
        }


        public int stageLevel
        {
            set => _stageLevel = value;
            get => this._stageLevel;
        }


        public float stageSpeed
        {
            set => _stageSpeed = value;
            get => this._stageSpeed;
        }


        public bool isDrop
        {
            set => _isDrop = value;
            get => this._isDrop;
        }

        public bool? isClear
        {
            set => _isClear = value;
            get => this._isClear;
        }

        /// <summary>
        /// Resets every field except trainID and userID, which keep their current values.
        /// </summary>
        public void initPlayerInfo()
        {

            _isFirst = false;
            _randomCount = -1;
            _winCount = 0;
            _loseCount = 0;
            _name = String.Empty;
            _isConclusionResult = false;
            _score = 0;
            _stageLevel = -1;
            _stageSpeed = 0;
            _isDrop = false;
            _isClear = null;
        }
    }
}
