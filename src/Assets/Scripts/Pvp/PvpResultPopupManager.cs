/*
 * Shows the PvP result popup and applies the match result to saved play data. initPvpResultPopup
 * fills the popup once per activation: the result sprites, win/lose animations, reward labels,
 * realtime scores, the session win/loss record and tier icons. In the same pass it adds coins, win
 * or loss counts and total score, then saves. After that, _resultState controls the rematch flow:
 * leavePlayer and leaveEnemy lock it in ENEMY_LEAVE, while rematchEnemy and requestRematch move it
 * out of REQUEST_WATING. _isActivePvpResult is cleared only in OnDisable, so the popup object must
 * be disabled before another initPvpResultPopup call has any effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PvpResultPopupManager : MonoBehaviour {

    /// <summary>
    /// States of the rematch exchange. REQUEST_WATING is set by every successful init. SEND_REMATCH
    /// follows a local request and ENEMY_REMATCH follows the opponent's. ENEMY_LEAVE is set when
    /// either side leaves, and it makes every later leave or rematch call return early.
    /// </summary>
    public enum PVP_RESULT_STATE
    {
        REQUEST_WATING,
        SEND_REMATCH,
        ENEMY_REMATCH,
        ENEMY_LEAVE
    }

    public GameObject stagePanel;
    public UILabel stageLabel;
    public UILabel resultLabel;
    public UILabel pvpTicketLabel;

    public GameObject pvpResultTextBg;

    public GameObject pvpResultPlayerTopPanel;
    public GameObject pvpResultEnemyTopPanel;
    public GameObject pvpResultPlayerScore;
    public GameObject pvpResultEnemyScore;

    public UISprite playerResult;
    public UISprite playerIcon;
    public UISprite playerTier;

    public GameObject playerWinAnimation;
    public GameObject playerLoseAnimation;

    public UILabel playerNameLabel;
    public UISprite playerRewardIcon;
    public UILabel playerRewardLabel;

    public UISprite enemyResult;
    public UISprite enemyIcon;
    public UISprite enemyTier;

    public GameObject enemyWinAnimation;
    public GameObject enemyLoseAnimation;

    public UILabel enemyNameLabel;
    public UISprite enemyRewardIcon;
    public UILabel enemyRewardLabel;

    public GameObject rematchButton;
    public UISprite rematchButtonText;
    public GameObject rematchPvpTicketPanel;
    public GameObject descriptionLabel;

    #pragma warning disable 0414 // private variable 초기화 경고 방지 
    private PVP_RESULT_STATE _resultState = PVP_RESULT_STATE.REQUEST_WATING;
    /// <summary>
    /// Set by initPvpResultPopup and cleared by OnDisable. It blocks a second init so coins and
    /// win/loss counts are not applied twice for one result.
    /// </summary>
    private bool _isActivePvpResult = false;
    /// <summary>
    /// Both names serve as the key when _setAnimation registers an animation and when the result
    /// branches play it, so the two uses must stay identical.
    /// </summary>
    private string _winAniName = "ui_pvp_effect_win";
    private string _loseAniName = "ui_pvp_effect_lose";
    /// <summary>
    /// Set while the ticket-label flash coroutine runs so overlapping flashes are not started.
    /// _initPvpTicketLabel clears it.
    /// </summary>
    private bool _isNeedPvpTicketAction = false;
    #pragma warning restore 0414 // private variable 초기화 경고 방지 

    private void OnEnable()
    {
    }

    /// <summary>
    /// Re-arms the popup so the next initPvpResultPopup call after re-enabling runs in full.
    /// </summary>
    private void OnDisable()
    {
        _isActivePvpResult = false;
    }

    /// <summary>
    /// In realtime PvP the outcome comes from GPGSManager pvpData.isDraw and isWin, and the isWin
    /// parameter is ignored. In stage PvP only isWin decides, and there is no draw case. The
    /// disconnect flags only replace the losing side's result sprite with the "out" text. They do
    /// not change rewards or counts.
    /// </summary>
    public void initPvpResultPopup(int stageLevel, bool isWin, bool isDisconnectPlayer = false, bool isDisconnectEnemy = false)
    {
        // Repeated calls while active return here before any reward or counter is touched.
        if (true == _isActivePvpResult)
        {
            return;
        }
        _isActivePvpResult = true;

        // Animations must be registered before the result branches below play them by name.
        _setAnimation();

        _resultState = PVP_RESULT_STATE.REQUEST_WATING;

        // Realtime matches have no stage level. Only stage PvP shows the level and reports it to
        // analytics.
        if (GameData.PVP_TYPE.REALTIME == GameData.getInstance().pvpType)
        {
            stagePanel.SetActive(false);
        } else
        {
            stagePanel.SetActive(true);
            stageLabel.text = stageLevel.ToString();
            _sendGoogleAnalyticsPvpStageLevel(stageLevel);
        }

        playerWinAnimation.SetActive(false);
        playerLoseAnimation.SetActive(false);

        enemyWinAnimation.SetActive(false);
        enemyLoseAnimation.SetActive(false);

        // Resets the button to its normal sprite first, because _updatePvpTicket only ever
        // switches it to the "off" sprite and never back.
        rematchButton.GetComponent<UISprite>().spriteName = "ui_pvp_button_rematch";
        if (LanguageManager.LANGUAGE_TYPE.KOREAN == LanguageManager.getInstance().languageType)
        {
            rematchButtonText.spriteName = "ui_pvp_button_text_rematch_kr";
        } else
        {
            rematchButtonText.spriteName = "ui_pvp_button_text_rematch_en";
        }

        // _initPvpTicketLabel also cancels any leftover red-flash state, so it must run on every
        // init.
        _updatePvpTicket();
        _initPvpTicketLabel();
        descriptionLabel.SetActive(false);

        // Friend matches use no ticket, so the ticket panel is hidden and the button text is
        // lowered from y 8 to y 2.5.
        if (GPGSManager.getInstance().pvpData.isFriendPvp)
        {
            rematchPvpTicketPanel.SetActive(false);
            rematchButtonText.transform.localPosition = new Vector3(-5f, 2.5f, 0);
        }
        else
        {
            rematchPvpTicketPanel.SetActive(true);
            rematchButtonText.transform.localPosition = new Vector3(-5f, 8f, 0);
        }

        // 게임 사운드 다시 플레이, 중간에 BGM 멈춰서 호출
        GameData.getInstance().getMainGame().playGameOverSound();

        if (GameData.PVP_TYPE.REALTIME == GameData.getInstance().pvpType)
        {
            pvpResultPlayerScore.SetActive(true);
            pvpResultEnemyScore.SetActive(true);

            int score = GPGSManager.getInstance().playerInfo.score;
            // The default "100-" covers every score below 100, including negative ones. For
            // example, 850 fails the 1000 and 900 checks and matches the 800 check, giving "800+".
            string scoreType = "100-";

            if (score >= 1000)
            {
                scoreType = "1,000+";
            }
            else if (score >= 900)
            {
                scoreType = "900+";
            }
            else if (score >= 800)
            {
                scoreType = "800+";
            }
            else if (score >= 700)
            {
                scoreType = "700+";
            }
            else if (score >= 600)
            {
                scoreType = "600+";
            }
            else if (score >= 500)
            {
                scoreType = "500+";
            }
            else if (score >= 400)
            {
                scoreType = "400+";
            }
            else if (score >= 300)
            {
                scoreType = "300+";
            }
            else if (score >= 200)
            {
                scoreType = "200+";
            }
            else if (score >= 100)
            {
                scoreType = "100+";
            }

            AnalyticsManager.getInstance().sendGoogleAnalytics(AnalyticsManager.ANALYTICS_CATEGORY.pvp_score, AnalyticsManager.ANALYTICS_ACTION.score, scoreType);

            GameData.getInstance().getMainGame().getRealtimePvpTopUI().SetActive(false);

            pvpResultPlayerScore.GetComponent<UILabel>().text = GPGSManager.getInstance().playerInfo.score.ToString();
            pvpResultEnemyScore.GetComponent<UILabel>().text = GPGSManager.getInstance().enemyInfo.score.ToString();

            // The realtime layout raises the text background to y 42 and the top panels to y 15 to
            // make room for the score labels. The stage PvP branch uses y 27 and y 0 instead.
            pvpResultTextBg.transform.localPosition = new Vector3(0, 42f, 0);

            pvpResultPlayerTopPanel.transform.localPosition = new Vector3(0, 15f, 0);
            pvpResultEnemyTopPanel.transform.localPosition = new Vector3(0, 15f, 0);

            // A draw plays no animations, gives no coins and changes no win/loss counter. The
            // result label therefore keeps its previous record.
            if (GPGSManager.getInstance().pvpData.isDraw)
            {
                playerResult.spriteName = "ui_pvp_text_draw";
                enemyResult.spriteName = "ui_pvp_text_draw";
                playerRewardLabel.text = "0";
                enemyRewardLabel.text = "0";

            }
            else if (GPGSManager.getInstance().pvpData.isWin)
            {
                playerResult.spriteName = "ui_pvp_text_win";
                enemyResult.spriteName = "ui_pvp_text_lose";
                // The enemy sprite is first set to "lose" and then overridden, so a disconnect
                // only changes the text, not the outcome.
                if (isDisconnectEnemy)
                {
                    enemyResult.spriteName = "ui_pvp_text_out";
                }

                playerWinAnimation.SetActive(true);
                enemyLoseAnimation.SetActive(true);

                playerWinAnimation.GetComponent<AnimationManager>().playAnimationLoop(_winAniName, false);
                enemyLoseAnimation.GetComponent<AnimationManager>().playAnimationLoop(_loseAniName, false);

                // Friend matches show 0 and skip both the mission update and the coin grant.
                if (GPGSManager.getInstance().pvpData.isFriendPvp)
                {
                    playerRewardLabel.text = "0";
                }
                else
                {
                    playerRewardLabel.text = GPGSManager.getInstance().PVP_REWARD.ToString();
                    GameData.getInstance().updateMissionPvpWin();
                    // The coin total is raised first and then updateCoinCount is called, so the
                    // update sees the new value.
                    GameData.getInstance().playData.coinCount += GPGSManager.getInstance().PVP_REWARD;

                    GameData.getInstance().updateCoinCount();
                }
                enemyRewardLabel.text = "0";

                // pvpData.playerWinCount is the session tally shown in resultLabel.
                // playData.pvpWinCount is the persistent total, saved here and used for the
                // player's tier.
                GPGSManager.getInstance().pvpData.playerWinCount++;

                GameData.getInstance().playData.pvpWinCount++;
                SaveData.getInstance().setData(SaveData.SAVE_DATA.PVP_WIN_COUNT, GameData.getInstance().playData.pvpWinCount.ToString());

            }
            else
            {
                playerResult.spriteName = "ui_pvp_text_lose";
                if (isDisconnectPlayer)
                {
                    playerResult.spriteName = "ui_pvp_text_out";
                }
                enemyResult.spriteName = "ui_pvp_text_win";

                playerLoseAnimation.SetActive(true);
                enemyWinAnimation.SetActive(true);

                playerLoseAnimation.GetComponent<AnimationManager>().playAnimationLoop(_loseAniName, false);
                enemyWinAnimation.GetComponent<AnimationManager>().playAnimationLoop(_winAniName, false);

                // On a loss the player gets nothing. The enemy label only displays PVP_REWARD, and
                // no coin value is changed locally.
                playerRewardLabel.text = "0";
                if (GPGSManager.getInstance().pvpData.isFriendPvp)
                {
                    enemyRewardLabel.text = "0";
                }
                else
                {
                    enemyRewardLabel.text = GPGSManager.getInstance().PVP_REWARD.ToString();
                }

                GPGSManager.getInstance().pvpData.playerLoseCount++;

                GameData.getInstance().playData.pvpLoseCount++;
                SaveData.getInstance().setData(SaveData.SAVE_DATA.PVP_LOSE_COUNT, GameData.getInstance().playData.pvpLoseCount.ToString());
            }
        }
        else
        {

            // Stage PvP has no live score, so both score labels are hidden.
            pvpResultPlayerScore.SetActive(false);
            pvpResultEnemyScore.SetActive(false);

            pvpResultTextBg.transform.localPosition = new Vector3(0, 27f, 0);

            pvpResultPlayerTopPanel.transform.localPosition = new Vector3(0, 0f, 0);
            pvpResultEnemyTopPanel.transform.localPosition = new Vector3(0, 0f, 0);

            // Except for the isWin source, the missing draw case and the layout values, this
            // branch matches the realtime win/lose handling, so any change should be made in both.
            if (isWin)
            {
                playerResult.spriteName = "ui_pvp_text_win";
                enemyResult.spriteName = "ui_pvp_text_lose";
                if (isDisconnectEnemy)
                {
                    enemyResult.spriteName = "ui_pvp_text_out";
                }

                playerWinAnimation.SetActive(true);
                enemyLoseAnimation.SetActive(true);

                playerWinAnimation.GetComponent<AnimationManager>().playAnimationLoop(_winAniName, false);
                enemyLoseAnimation.GetComponent<AnimationManager>().playAnimationLoop(_loseAniName, false);
                if (GPGSManager.getInstance().pvpData.isFriendPvp)
                {
                    playerRewardLabel.text = "0";
                }
                else
                {
                    playerRewardLabel.text = GPGSManager.getInstance().PVP_REWARD.ToString();
                    GameData.getInstance().updateMissionPvpWin();
                    GameData.getInstance().playData.coinCount += GPGSManager.getInstance().PVP_REWARD;

                    GameData.getInstance().updateCoinCount();
                }
                enemyRewardLabel.text = "0";

                GPGSManager.getInstance().pvpData.playerWinCount++;

                GameData.getInstance().playData.pvpWinCount++;
                SaveData.getInstance().setData(SaveData.SAVE_DATA.PVP_WIN_COUNT, GameData.getInstance().playData.pvpWinCount.ToString());

            }
            else
            {
                playerResult.spriteName = "ui_pvp_text_lose";
                if (isDisconnectPlayer)
                {
                    playerResult.spriteName = "ui_pvp_text_out";
                }
                enemyResult.spriteName = "ui_pvp_text_win";

                playerLoseAnimation.SetActive(true);
                enemyWinAnimation.SetActive(true);

                playerLoseAnimation.GetComponent<AnimationManager>().playAnimationLoop(_loseAniName, false);
                enemyWinAnimation.GetComponent<AnimationManager>().playAnimationLoop(_winAniName, false);

                playerRewardLabel.text = "0";
                if (GPGSManager.getInstance().pvpData.isFriendPvp)
                {
                    enemyRewardLabel.text = "0";
                }
                else
                {
                    enemyRewardLabel.text = GPGSManager.getInstance().PVP_REWARD.ToString();
                }

                GPGSManager.getInstance().pvpData.playerLoseCount++;

                GameData.getInstance().playData.pvpLoseCount++;
                SaveData.getInstance().setData(SaveData.SAVE_DATA.PVP_LOSE_COUNT, GameData.getInstance().playData.pvpLoseCount.ToString());
            }
        }

        // The match score is added for every outcome, including draws and disconnects.
        GameData.getInstance().playData.totalScore += GameData.getInstance().getMainGame().getScore();
        SaveData.getInstance().setData(SaveData.SAVE_DATA.TOTAL_SCORE, GameData.getInstance().playData.totalScore.ToString());

        // Called after all setData writes, including the win/loss count saved in the branches
        // above.
        SaveData.getInstance().updateSaveData();

        GPGSManager.PlayerInfo playerInfo = GPGSManager.getInstance().playerInfo;
        GPGSManager.PlayerInfo enemyInfo = GPGSManager.getInstance().enemyInfo;

        // Shows the session record as wins:losses. For example, 3 wins and 1 loss read "3:1".
        string playerAndEnemyResult = GPGSManager.getInstance().pvpData.playerWinCount.ToString() + ":" + GPGSManager.getInstance().pvpData.playerLoseCount.ToString();
        resultLabel.text = playerAndEnemyResult;

        playerIcon.spriteName = "ui_character_icon_" + GameData.getInstance().selectedTrain;
        playerNameLabel.text = playerInfo.name;
        // The player's tier uses the persistent win count, which was already incremented above on
        // a win. The enemy's tier uses the winCount reported in enemyInfo.
        playerTier.spriteName = "ui_pvp_level" + GPGSManager.getInstance().getPvpTierLevel(GameData.getInstance().playData.pvpWinCount);
        enemyIcon.spriteName = "ui_character_icon_" + enemyInfo.trainID;
        enemyNameLabel.text = enemyInfo.name;
        enemyTier.spriteName = "ui_pvp_level" + GPGSManager.getInstance().getPvpTierLevel(GPGSManager.getInstance().enemyInfo.winCount);
    }
    /// <summary>
    /// Any PVP_LEVEL other than NORMAL or HARD is reported as easy. The stage number is sent as the
    /// label.
    /// </summary>
    private void _sendGoogleAnalyticsPvpStageLevel(int stageLevel)
    {
        GPGSManager.PVP_LEVEL pvpStageLevel = GPGSManager.getInstance().pvpData.pvpLevel;
        AnalyticsManager.ANALYTICS_ACTION analyticsAction = AnalyticsManager.ANALYTICS_ACTION.pvp_level_easy;
        if (GPGSManager.PVP_LEVEL.NORMAL == pvpStageLevel)
        {
            analyticsAction = AnalyticsManager.ANALYTICS_ACTION.pvp_level_normal;
        }
        else if (GPGSManager.PVP_LEVEL.HARD == pvpStageLevel)
        {
            analyticsAction = AnalyticsManager.ANALYTICS_ACTION.pvp_level_hard;
        }

        AnalyticsManager.getInstance().sendGoogleAnalytics(AnalyticsManager.ANALYTICS_CATEGORY.pvp_level, analyticsAction, stageLevel.ToString());
    }
    /// <summary>
    /// Only disables the rematch visuals when a non-friend player has exactly 0 tickets. It relies
    /// on initPvpResultPopup having reset the sprite first.
    /// </summary>
    private void _updatePvpTicket()
    {
        int pvpTicket = GameData.getInstance().playData.pvpTicket;
        pvpTicketLabel.text = pvpTicket.ToString();

        if (GPGSManager.getInstance().pvpData.isFriendPvp == false)
        {
            if (0 == pvpTicket)
            {
                rematchButton.GetComponent<UISprite>().spriteName = "ui_pvp_button_rematch_off";
            }
        }
    }
    /// <summary>
    /// Calls made while a flash is running are ignored until the coroutine ends and clears the
    /// flag.
    /// </summary>
    public void runNeedPvpTicketAction()
    {
        if (true == _isNeedPvpTicketAction)
        {
            return;
        }

        _isNeedPvpTicketAction = true;
        StartCoroutine(needPvpTicketAction());
    }
    /// <summary>
    /// Restores the label to white with its TweenColor off. It runs at init and when the flash
    /// coroutine finishes.
    /// </summary>
    private void _initPvpTicketLabel()
    {
        pvpTicketLabel.color = Color.white;
        pvpTicketLabel.GetComponent<TweenColor>().enabled = false;
        _isNeedPvpTicketAction = false;
    }
    /// <summary>
    /// Enables the label's TweenColor, then loops, adding Time.deltaTime each pass and yielding
    /// WaitForFixedUpdate, until at least 0.5 accumulated seconds have passed.
    /// </summary>
    private IEnumerator needPvpTicketAction()
    {
        float nowTime = 0f;
        pvpTicketLabel.GetComponent<TweenColor>().enabled = true;

        while (true)
        {
            // The check comes before the increment, so the loop always yields at least once before
            // resetting the label.
            if (nowTime >= 0.5f)
            {
                _initPvpTicketLabel();
                break;
            }
            nowTime += Time.deltaTime;

            yield return new WaitForFixedUpdate();
        }
    }

    /// <summary>
    /// Uses the same ENEMY_LEAVE state as leaveEnemy. Either leave blocks any later rematch request
    /// or response, and the rematch button is shown as off.
    /// </summary>
    public void leavePlayer()
    {
        if (PVP_RESULT_STATE.ENEMY_LEAVE == _resultState)
        {
            return;
        }

        descriptionLabel.SetActive(true);
        descriptionLabel.GetComponent<UILabel>().text = LanguageManager.getInstance().getPlayerLeaveRoom();
        Debug.Log("GPGS PVP RESULT LEAVE PLAYER");

        rematchButton.GetComponent<UISprite>().spriteName = "ui_pvp_button_rematch_off";

        _resultState = PVP_RESULT_STATE.ENEMY_LEAVE;
    }

    public void leaveEnemy()
    {
        if (PVP_RESULT_STATE.ENEMY_LEAVE == _resultState)
        {
            return;
        }

        descriptionLabel.SetActive(true);
        descriptionLabel.GetComponent<UILabel>().text = LanguageManager.getInstance().getEnemyLeaveRoom();

        Debug.Log("GPGS PVP RESULT LEAVE ENEMY");

        rematchButton.GetComponent<UISprite>().spriteName = "ui_pvp_button_rematch_off";

        _resultState = PVP_RESULT_STATE.ENEMY_LEAVE;
    }

    /// <summary>
    /// The opponent's request is shown only if no local request was sent. In SEND_REMATCH the state
    /// and text stay unchanged.
    /// </summary>
    public void rematchEnemy()
    {
        if (PVP_RESULT_STATE.ENEMY_LEAVE == _resultState)
        {
            return;
        }

        if (PVP_RESULT_STATE.REQUEST_WATING == _resultState)
        {
            descriptionLabel.SetActive(true);
            descriptionLabel.GetComponent<UILabel>().text = LanguageManager.getInstance().getResponseRematch();
            _resultState = PVP_RESULT_STATE.ENEMY_REMATCH;

            Debug.Log("GPGS PVP RESULT REMATCH ENEMY");
        }
    }
    /// <summary>
    /// The description text and the state change happen only the first time. However,
    /// sendRequestRematch runs on every call outside ENEMY_LEAVE, provided GPGSManager's pvpState
    /// is COMPLETE_RESULT_POPUP.
    /// </summary>
    public void requestRematch()
    {
        if (PVP_RESULT_STATE.ENEMY_LEAVE == _resultState)
        {
            return;
        }

        if (PVP_RESULT_STATE.REQUEST_WATING == _resultState)
        {
            descriptionLabel.SetActive(true);
            descriptionLabel.GetComponent<UILabel>().text = LanguageManager.getInstance().getRequestRematch();
            _resultState = PVP_RESULT_STATE.SEND_REMATCH;

        }

        Debug.Log("GPGS PVP RESULT REQUEST REMATCH");
        if (GPGSManager.getInstance().pvpData.pvpState == GPGSManager.PVP_STATE.COMPLETE_RESULT_POPUP)
        {
            GPGSManager.getInstance().sendRequestRematch();
        }
    }

    /// <summary>
    /// An interstitial is shown when either the time since pvpInterstitialStartTime reaches
    /// pvpMaxInterstitialTime or the play count reaches its maximum. For example, with a start at
    /// 100 and Time.time at 350, 250 ≥ 200 triggers it.
    /// </summary>
    public void onSelectHome()
    {
        float nowTime = Time.time - GameData.getInstance().playData.pvpInterstitialStartTime;
		Debug.Log("GPGS PVP INTERSTITIAL NOW TIME = " + nowTime + "   PLAY COUNT = " + GameData.getInstance().playData.pvpPlayCount + "   MAX PLAY COUNT = " + GameData.getInstance().playData.pvpMaxPlayCount);
        if ( nowTime >= GameData.getInstance().playData.pvpMaxInterstitialTime ||
             GameData.getInstance().playData.pvpPlayCount >= GameData.getInstance().playData.pvpMaxPlayCount )
        {
            GameData.getInstance().getMainGame().showInterstitial();
            // After an ad, the counters restart with fixed limits of 10 plays and 200 seconds,
            // timed from now.
            GameData.getInstance().playData.pvpPlayCount = 0;
            GameData.getInstance().playData.pvpMaxPlayCount = 10;
            GameData.getInstance().playData.pvpMaxInterstitialTime = 200f;
            GameData.getInstance().playData.pvpInterstitialStartTime = Time.time;
            Debug.Log("GPGS PVP INTERSTITIAL");
        }
        // The disconnect and the return to the main menu happen whether or not an ad was shown.
        GPGSManager.getInstance().disconnectPlayer();

        GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().activeMenu(GameData.MENU_TYPE.MAIN);
    }

    /// <summary>
    /// Both the friend path and the path with tickets available set isUsePvpTicket to false before
    /// requesting. No ticket is deducted here. Without tickets, only the label flash runs and no
    /// request is sent.
    /// </summary>
    public void onSelectRematch()
    {
        if (GPGSManager.getInstance().pvpData.isFriendPvp)
        {
            GPGSManager.getInstance().pvpData.isUsePvpTicket = false;
            requestRematch();
        } else
        {
            if (GameData.getInstance().playData.pvpTicket > 0)
            {
                GPGSManager.getInstance().pvpData.isUsePvpTicket = false;
                requestRematch();
            }
            else
            {
                runNeedPvpTicketAction();
            }
        }
    }

    /// <summary>
    /// Registers each of the four animations only if its name is missing, so repeated inits reuse
    /// the existing entries. Win entries are given 5 and lose entries 4, all with 0.15f.
    /// </summary>
    private void _setAnimation()
    {
        string winAniName = _winAniName;
        string loseAniName = _loseAniName;

        if (false == playerWinAnimation.GetComponent<AnimationManager>().existAnimationName(winAniName))
        {
            playerWinAnimation.GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.NGUI, winAniName, 5, 0.15f);
        }
        if (false == playerLoseAnimation.GetComponent<AnimationManager>().existAnimationName(loseAniName))
        {
            playerLoseAnimation.GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.NGUI, loseAniName, 4, 0.15f);
        }
        if (false == enemyWinAnimation.GetComponent<AnimationManager>().existAnimationName(winAniName))
        {
            enemyWinAnimation.GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.NGUI, winAniName, 5, 0.15f);
        }
        if (false == enemyLoseAnimation.GetComponent<AnimationManager>().existAnimationName(loseAniName))
        {
            enemyLoseAnimation.GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.NGUI, loseAniName, 4, 0.15f);
        }
    }
}
