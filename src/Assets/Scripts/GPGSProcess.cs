/*
 * Runs the PVP handshake with the opponent each frame by polling shared state on the GPGSManager
 * singleton. Update first applies two timeouts. Then, at most once per REQUEST_DELAY seconds, it
 * sends the request for the current pvpState and checks that state's row in connectStepList. When
 * the step has both SEND_OK and RECEIVE_OK, it runs that step's local follow-up (deciding turn
 * order, spending a ticket and starting the match, or opening the result popup), clears both flags
 * and moves pvpState to the next enum value, so the handshake order follows PVP_STATE's
 * declaration order.
 */
using UnityEngine;

public class GPGSProcess : MonoBehaviour
{
    /// <summary>
    /// Seconds since the last request tick; compared with REQUEST_DELAY in Update and zeroed after
    /// each tick.
    /// </summary>
    private float _nowTime;

	// Use this for initialization
	void Start ()
    {
	
	}

    /// <summary>
    /// Ends matchmaking after 60 seconds in CONNECTING by disconnecting and zeroing connectTime.
    /// The timer grows every frame whatever the state, so the limit counts from its last reset, not
    /// from entering CONNECTING.
    /// </summary>
    private void _checkConnecting()
    {
        if (GPGSManager.getInstance().pvpData.pvpState == GPGSManager.PVP_STATE.CONNECTING)
        {
            if (GPGSManager.getInstance().pvpData.connectTime >= 60.0f)
            {
                GPGSManager.getInstance().GPGSDisconnect();
                GPGSManager.getInstance().pvpData.connectTime = 0.0f;
            }
        }

        GPGSManager.getInstance().pvpData.connectTime += Time.deltaTime;
    }
    
    private void Update()
    {
        _checkConnecting();

        // Turn-based matches only: once checkDisconnectTime reaches 7.5 seconds, the opponent is
        // treated as gone, the overtime is logged to analytics and the enemy is disconnected. This
        // class zeroes the timer only when READY_GAME is entered and when it completes.
        if (GPGSManager.getInstance().pvpData.pvpState == GPGSManager.PVP_STATE.PLAY_GAME &&
            GameData.getInstance().pvpType == GameData.PVP_TYPE.TURNBASE)
        {
            if (GPGSManager.getInstance().checkDisconnectTime >= 7.5f)
            {
                AnalyticsManager.getInstance().sendGoogleAnalytics(AnalyticsManager.ANALYTICS_CATEGORY.pvp,
                                                                   AnalyticsManager.ANALYTICS_ACTION.pvp_connect,
                                                                   AnalyticsManager.ANALYTICS_LABEL.pvp_overtime);

                GPGSManager.getInstance().disconnectEnemy();
            }

            GPGSManager.getInstance().checkDisconnectTime += Time.deltaTime;
        }

        // Requests go out at most once per REQUEST_DELAY seconds rather than every frame, because
        // several states keep resending until the peer answers.
        if (_nowTime >= GPGSManager.getInstance().REQUEST_DELAY)
        {
            Debug.Log("GPGS PVP STATE = " + GPGSManager.getInstance().pvpData.pvpState);
            switch (GPGSManager.getInstance().pvpData.pvpState)
            {
            // CONNECTING and COMPLETE_RESULT_POPUP send nothing here; CONNECTING is handled only
            // by the timeout above.
            case GPGSManager.PVP_STATE.CONNECTING:
                break;
            case GPGSManager.PVP_STATE.INSERT_ROOM:
                _sendInsertRoom();
                break;
            case GPGSManager.PVP_STATE.CHECK_FIRST:
                _sendCheckFirst();
                break;
            case GPGSManager.PVP_STATE.FIX_FIRST:
                _sendFixFirst();
                break;
            case GPGSManager.PVP_STATE.READY_GAME:
                // isInitConnectTime limits the timer reset to the first tick spent in READY_GAME,
                // not every resend.
                if (!GPGSManager.getInstance().isInitConnectTime)
                {
                    GPGSManager.getInstance().checkDisconnectTime = 0.0f;
                    GPGSManager.getInstance().isInitConnectTime = true;
                }
                
                _sendReadyGame();
                break;
            case GPGSManager.PVP_STATE.PLAY_GAME:
                // Realtime matches stream the score every tick. Turn-based matches poll the
                // opponent every tick, and the player who moved first also reports the clear
                // result once isConclusionResult is set.
                if (GameData.getInstance().pvpType == GameData.PVP_TYPE.REALTIME)
                {
                    _sendEnemyScore();
                }
                else
                {
                    if (GPGSManager.getInstance().playerInfo.isFirst &&
                        GPGSManager.getInstance().playerInfo.isConclusionResult)

                    {
                        // Casting a null bool? throws, so isConclusionResult must only be true
                        // once isClear holds a value.
                        _sendPlayGameResult((bool) GPGSManager.getInstance().playerInfo.isClear);
                    }

                    _sendCheckEnemy();
                }
                break;
            case GPGSManager.PVP_STATE.RESULT_POPUP:
                _sendResultPopup();
                break;
            case GPGSManager.PVP_STATE.COMPLETE_RESULT_POPUP:
                break;
            case GPGSManager.PVP_STATE.REQUEST_REMATCH:
                _sendRequestRematch();
                break;
            case GPGSManager.PVP_STATE.COMPLETE_REQUEST_REMATCH:
                Debug.Log("GPGS PROCESS COMPLETE REQUEST REMATCH");
                _sendRematch();
                break;
            }

            GPGSManager.PVP_STATE pvpState = GPGSManager.getInstance().pvpData.pvpState;
            // The enum's underlying integer is the row index into connectStepList, so each state
            // owns one row of send/receive flags.
            int index = System.Convert.ToInt32(pvpState);

            // A step finishes only when this side has sent its request and received the peer's;
            // until then pvpState stays put and guarded requests are not resent.
            if (GPGSManager.getInstance().connectStepList[index][GPGSManager.REQUEST_STATE.RECEIVE_OK] &&
                GPGSManager.getInstance().connectStepList[index][GPGSManager.REQUEST_STATE.SEND_OK])
            {
                Debug.Log("GPGS PROCESS NOW STATE = " + pvpState);

                // Cleared only for COMPLETE_RESULT_POPUP, which stays in place after sending the
                // rematch message instead of stepping forward itself.
                bool isNextRun = true;

                if (pvpState == GPGSManager.PVP_STATE.CHECK_FIRST)
                {
                    // Both devices run the same comparison with the fields mirrored, so they
                    // should reach opposite answers; the enemy flag is set to the negation of the
                    // local result.
                    bool isFirst = _getIsFirstPlayer();
                    Debug.Log("GPGS PROCESS CHECHK IS FIRST PLAYER = " + isFirst);
                    GPGSManager.getInstance().playerInfo.isFirst = isFirst;
                    GPGSManager.getInstance().enemyInfo.isFirst = !isFirst;
                }
                else if (pvpState == GPGSManager.PVP_STATE.FIX_FIRST)
                {
                    Debug.Log("GPGS PROCESS FIX FIRST");
                }
                else if(pvpState == GPGSManager.PVP_STATE.READY_GAME)
                {
                    // isUsePvpTicket lets only the first READY_GAME completion spend a ticket
                    // while the flag stays true, whereas pvpPlayCount below grows on every
                    // completion.
                    if (!GPGSManager.getInstance().pvpData.isUsePvpTicket)
                    {
                        _usePvpTicket();
                        Debug.Log("GPGS PVP TICKET COUNT = " + GameData.getInstance().playData.pvpTicket);
                        GPGSManager.getInstance().pvpData.isUsePvpTicket = true;
                    }

                    GameData.getInstance().playData.pvpPlayCount++;
                    
                    // Clearing isInitConnectTime means the next READY_GAME entry resets the timer
                    // again, and zeroing it here gives play a fresh 7.5-second window.
                    GPGSManager.getInstance().isInitConnectTime = false;
                    GPGSManager.getInstance().checkDisconnectTime  = 0.0f;
                    GameData.getInstance().getMainGame().getMainUI(
                        GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().
                        onSelectStartButton();

                    Debug.Log("GPGS PROCESS READY GAME");
                }
                else if(pvpState == GPGSManager.PVP_STATE.RESULT_POPUP)
                {
                    // playCount is zero-based: for example, playCount 2 shows stage 3 in the
                    // result popup.
                    int stageCount = GPGSManager.getInstance().pvpData.playCount + 1;
                    bool isWin = GPGSManager.getInstance().pvpData.isWin;
                    
                    GameData.getInstance().getMainGame().getMainUI(
                        GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().
                        pvpResultUI.SetActive(true);

                    GameData.getInstance().getMainGame().getMainUI(
                        GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().
                        pvpResultUI.GetComponent<PvpResultPopupManager>().
                        initPvpResultPopup(stageCount, isWin);
                }
                else if(pvpState == GPGSManager.PVP_STATE.COMPLETE_RESULT_POPUP)
                {
                    // Sends the rematch message without advancing; the flags below are still
                    // cleared, so this branch runs again whenever both flags are set once more.
                    GPGSManager.getInstance().sendRematch();
                    isNextRun = false;
                }

                // Cleared so the row starts fresh if this state is entered again.
                GPGSManager.getInstance().connectStepList[index][GPGSManager.REQUEST_STATE.RECEIVE_OK] = false;
                GPGSManager.getInstance().connectStepList[index][GPGSManager.REQUEST_STATE.SEND_OK] = false;

                if (isNextRun)
                {
                    // Advances by enum order, e.g. CHECK_FIRST to FIX_FIRST, so reordering
                    // PVP_STATE changes the handshake.
                    GPGSManager.getInstance().pvpData.pvpState++;
                }
            }

            _nowTime = 0;
        }

        _nowTime += Time.deltaTime;
    }
    
    /// <summary>
    /// Friend matches cost no ticket; otherwise the count is decremented in memory, stored under
    /// PVP_TICKET and persisted.
    /// </summary>
    private void _usePvpTicket()
    {
        if (GPGSManager.getInstance().pvpData.isFriendPvp)
        {
            return;
        }

        Debug.Log("GPGS PVP TICKET USE = " + GameData.getInstance().playData.pvpTicket);
        GameData.getInstance().playData.pvpTicket--;
        SaveData.getInstance().setData(SaveData.SAVE_DATA.PVP_TICKET, GameData.getInstance().playData.pvpTicket.ToString());
        SaveData.getInstance().updateSaveData();
    }

    #region REMATCH
    private void _sendRematch()
    {
        GPGSManager.getInstance().sendRematch();
    }

    /// <summary>
    /// Like the other guarded helpers, sends only while this state's SEND_OK is false, so each
    /// request goes out once per step instead of once per tick.
    /// </summary>
    private void _sendRequestRematch()
    {
        if (!GPGSManager.getInstance().connectStepList[
            System.Convert.ToInt32(GPGSManager.getInstance().pvpData.pvpState)][
            GPGSManager.REQUEST_STATE.SEND_OK])
        {
            GPGSManager.getInstance().sendRequestRematch();
        }
    }
    #endregion

    #region CHECK ENEMY
    /// <summary>
    /// Unguarded, so during turn-based play the enemy is polled on every request tick.
    /// </summary>
    private void _sendCheckEnemy()
    {
        GPGSManager.getInstance().sendCheckEnemy();
    }
    #endregion

    #region ENEMY SCORE
    /// <summary>
    /// Sends the main game's current score and whether the player dropped, on every realtime tick.
    /// </summary>
    private void _sendEnemyScore()
    {
        GPGSManager.getInstance().sendEnemyScore(
            GameData.getInstance().getMainGame().getScore(),
            GPGSManager.getInstance().playerInfo.isDrop);
    }
    #endregion

    #region INSERT ROOM
    private void _sendInsertRoom()
    {
        if (!GPGSManager.getInstance().connectStepList[
            System.Convert.ToInt32(GPGSManager.getInstance().pvpData.pvpState)][
            GPGSManager.REQUEST_STATE.SEND_OK])
        {
            GPGSManager.getInstance().sendInsertRoom();
        }
    }
    #endregion

    #region CHECK FIRST
    /// <summary>
    /// Decides turn order by a chain of tie-breaks, each used only when all earlier values are
    /// equal: higher randomCount goes first, then higher win count, then the larger textToUInt
    /// value of the name, then that of the user ID. For example, randoms 5 vs 3 return true at
    /// once, while equal randoms and wins 4 vs 4 fall through to the names. A strictly smaller
    /// value at any stage returns false.
    /// </summary>
    private bool _getIsFirstPlayer()
    {
        int myRandomCount = GPGSManager.getInstance().playerInfo.randomCount;
        int enemyRandomCount = GPGSManager.getInstance().enemyInfo.randomCount;
        bool isFirstPlayer = false;

        if (myRandomCount == enemyRandomCount)
        {
            int playerWinCount = GameData.getInstance().playData.pvpWinCount;
            int enemyWinCount = GPGSManager.getInstance().enemyInfo.winCount;

            Debug.Log("GPGS CHECK FIRST EQUAL RANDOM COUNT   PLAYER = " + myRandomCount + "   ENEMY = " + enemyRandomCount);

            //플레이어 이름으로 갈리게 되는데, 
            //이름이 같으면 고유 ID, 고유 ID도 같으면 연결 종료.
            if (playerWinCount != enemyWinCount)
            {
                Debug.Log("GPGS CHECK FIRST WIN COUNT   PLAYER = " + playerWinCount + "   ENEMY = " + enemyWinCount);

                if (playerWinCount > enemyWinCount)
                {
                    isFirstPlayer = true;
                }
            }
            else
            {
	            string playerName = GPGSManager.getInstance().playerInfo.name;
	            string enemyName =  GPGSManager.getInstance().enemyInfo.name;
	            uint playerNameNum = GPGSManager.getInstance().textToUInt(playerName);
	            uint enemyNameNum = GPGSManager.getInstance().textToUInt(enemyName);
	
	            Debug.Log("GPGS CHECK NAME   PLAYER = " + playerName + "   ENEMY = " + enemyName);
	            Debug.Log("GPGS CHECK NAME COUNT   PLAYER = " + playerNameNum + "   ENEMY = " + enemyNameNum);
	
	            if (playerNameNum != enemyNameNum)
	            {
		            if (GPGSManager.getInstance().textToUInt(playerName) >
		                GPGSManager.getInstance().textToUInt(enemyName))
		            {
		                isFirstPlayer = true;
		            }
	            }
	            else
	            {
		            string playerID =  GPGSManager.getInstance().playerInfo.userID;
		            string enemyID = GPGSManager.getInstance().enemyInfo.userID;
		            uint playerIDNum = GPGSManager.getInstance().textToUInt(playerID);
		            uint enemyIDNum = GPGSManager.getInstance().textToUInt(enemyID);
		
		            Debug.Log("GPGS CHECK USER ID   PLAYER = " + playerIDNum + "   ENEMY = " + enemyIDNum);
 		
		            if (playerIDNum != enemyIDNum)
		            {
                        if (GPGSManager.getInstance().textToUInt(playerID) >
                            GPGSManager.getInstance().textToUInt(enemyID))
                        {
                            isFirstPlayer = true;
                        }
		            }
		            else
		            {
			            // Players who match on every value cannot agree on an order, so the room
			            // is left, an exit message is shown and false is returned.
			            GPGSManager.getInstance().leaveRoom();
			            GameData.getInstance().getMainGame().showPopup(PopupManager.POPUP_TYPE.OK,
				                LanguageManager.getInstance().getTranslateMessage(GameData.TRANSLATE_MESSAGE_TYPE.EXIT_USER),
				                null, null);            
		            }
	            }
            }
        }
        else if(myRandomCount > enemyRandomCount)
        {
            isFirstPlayer = true;
        }

        return isFirstPlayer;
    }

    private void _sendCheckFirst()
    {
        if (!GPGSManager.getInstance().connectStepList[
            System.Convert.ToInt32(GPGSManager.getInstance().pvpData.pvpState)][
            GPGSManager.REQUEST_STATE.SEND_OK])
        {
            GPGSManager.getInstance().sendCheckFirst();
        }
    }
    
    private void _sendFixFirst()
    {
        if (!GPGSManager.getInstance().connectStepList[
            System.Convert.ToInt32(GPGSManager.getInstance().pvpData.pvpState)][
            GPGSManager.REQUEST_STATE.SEND_OK])
        {
            GPGSManager.getInstance().sendFixFirst();
        }
    }
    #endregion

    #region READY GAME
    private void _sendReadyGame()
    {
        if (!GPGSManager.getInstance().connectStepList[
            System.Convert.ToInt32(GPGSManager.getInstance().pvpData.pvpState)][
            GPGSManager.REQUEST_STATE.SEND_OK])
        {
            GPGSManager.getInstance().sendReadyGame();
        }
    }
    #endregion
    
    #region PLAY GAME RESULT
    private void _sendPlayGameResult(bool isClear)
    {
        if (!GPGSManager.getInstance().connectStepList[
            System.Convert.ToInt32(GPGSManager.getInstance().pvpData.pvpState)][
            GPGSManager.REQUEST_STATE.SEND_OK])
        {
            GPGSManager.getInstance().sendPlayGameResult(isClear);
        }
    }
    #endregion

    #region RESULT POPUP
    private void _sendResultPopup()
    {
        if (!GPGSManager.getInstance().connectStepList[
            System.Convert.ToInt32(GPGSManager.getInstance().pvpData.pvpState)][
            GPGSManager.REQUEST_STATE.SEND_OK])
        {
            GPGSManager.getInstance().sendResultPopup();
        }
    }
    #endregion
}
