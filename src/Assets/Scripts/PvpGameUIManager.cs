/*
 * Shows the head-to-head panel for one PVP stage and relays emoticons between the two players.
 * initPvpGameUI fills in names, icons and the stage number from GPGSManager, pauses the game and
 * arms a countdown. Update then calls pvpStart after 2 seconds, or 3 when the enemy moves first,
 * to unpause and hide the ready panel. The side whose turn it is gets the arrow and a PLAY label,
 * while the other side shows its earlier result or nothing.
 */
using UnityEngine;

public class PvpGameUIManager : MonoBehaviour
{
    public UILabel stageLabel;

    public UISprite playerIcon;
    public GameObject playerArrow;
    public UILabel playerNameLabel;
    public UISprite playerResult;
    public GameObject playerEmoticonPanel;
    public GameObject playerEmoticonIcon;

    public UISprite enemyIcon;
    public GameObject enemyArrow;
    public UILabel enemyNameLabel;
    public UISprite enemyResult;
    public GameObject enemyEmoticonIcon;
    public GameObject enemyTurnPanel;
    public GameObject enemyTurnOn;

    public GameObject readyPanel;
    public UISprite readyBg;
    public UISprite readyIcon;
    public UILabel readyLabel;
    public UILabel readyStageLabel;

    /// <summary>
    /// Countdown state: _isCheckTime arms it, _nowTime accumulates frame time, and _maxTime is the
    /// delay chosen in initPvpGameUI.
    /// </summary>
    private bool _isCheckTime;
    private float _nowTime;
    private float _maxTime;

    #region ENUM
    public enum PVP_RESULT
    {
        PLAY,
        CLEAR,
        FAILED
    }
    #endregion

    /// <summary>
    /// Checks before adding time, so pvpStart fires on the first frame where the elapsed time has
    /// reached _maxTime; disarming afterwards makes it fire once per initPvpGameUI call.
    /// </summary>
    private void Update()
    {
        if (_isCheckTime)
        {
            if (_nowTime >= _maxTime)
            {
                pvpStart();
                _nowTime = 0.0f;
                _isCheckTime = false;
            }

            _nowTime += Time.deltaTime;
        }
    }
    
    #region GAME
    /// <summary>
    /// Any value other than PLAY or CLEAR shows the failed sprite; setEnemyResult does the same for
    /// the enemy side.
    /// </summary>
    public void setPlayerResult(PVP_RESULT pvpResult)
    {
        if (pvpResult == PVP_RESULT.PLAY)
        {
            playerResult.spriteName = "ui_pvp_text_play";
        }
        else if (pvpResult == PVP_RESULT.CLEAR)
        {
            playerResult.spriteName = "ui_pvp_text_clear";
        }
        else
        {
            playerResult.spriteName = "ui_pvp_text_failed";
        }
    }

    public void setEnemyResult(PVP_RESULT pvpResult)
    {
        if (pvpResult == PVP_RESULT.PLAY)
        {
            enemyResult.spriteName = "ui_pvp_text_play";
        }
        else if (pvpResult == PVP_RESULT.CLEAR)
        {
            enemyResult.spriteName = "ui_pvp_text_clear";
        }
        else
        {
            enemyResult.spriteName = "ui_pvp_text_failed";
        }
    }
    #endregion



    #region PVP
    public void initPvpGameUI()
    {
        readyPanel.SetActive(true);
        enemyTurnPanel.SetActive(false);
        
        // Only Korean gets the _kr sprites; every other language uses the English ones.
        if (LanguageManager.getInstance().languageType == LanguageManager.LANGUAGE_TYPE.KOREAN)
        {            
            enemyTurnPanel.GetComponent<UISprite>().spriteName = "ui_pvp_text_rivalturn_kr";
            enemyTurnOn.GetComponent<UISprite>().spriteName = "ui_pvp_text_rivalturn_on_kr";
        }
        else
        {
            enemyTurnPanel.GetComponent<UISprite>().spriteName = "ui_pvp_text_rivalturn_en";
            enemyTurnOn.GetComponent<UISprite>().spriteName = "ui_pvp_text_rivalturn_on_en";
        }
        
        playerArrow.SetActive(false);
        enemyArrow.SetActive(false);

        _nowTime = 0.0f;
        _isCheckTime = true;
        _maxTime = 2.0f;
        
        // Gives an extra second of ready panel when the opponent moves first.
        if (GPGSManager.getInstance().enemyInfo.isFirst)
        {
            _maxTime = 3.0f;
        }

        Debug.Log("GPGS UI SHOW TOP");
        // Holds gameplay while the ready panel is up; pvpStart clears the pause.
        GameData.getInstance().isPause = true;
        
        GPGSManager.PlayerInfo playerInfo = GPGSManager.getInstance().playerInfo;
        GPGSManager.PlayerInfo enemyInfo = GPGSManager.getInstance().enemyInfo;

        // playCount is zero-based, so playCount 0 shows stage 1 on both labels.
        int stageCount = GPGSManager.getInstance().pvpData.playCount + 1;
        stageLabel.text = stageCount.ToString();
        readyStageLabel.text = stageCount.ToString();
        
        playerIcon.spriteName = "ui_character_icon_" + GameData.getInstance().selectedTrain;
        enemyIcon.spriteName = "ui_character_icon_" + enemyInfo.trainID;
        playerNameLabel.text = playerInfo.name;
        enemyNameLabel.text = enemyInfo.name;
                
        #region RESULT
        // Re-enabled on every call because an earlier stage may have hidden one of them.
        playerResult.enabled = true;
        enemyResult.enabled = true;
        #endregion 
        
        playerEmoticonPanel.SetActive(true);
        
        // isFirst decides whose turn this stage is: the mover shows PLAY and appears in the ready
        // panel, and the other side shows its isClear value.
        if (playerInfo.isFirst)
        {
            playerArrow.SetActive(true);
            readyBg.spriteName = "ui_pvp_in_ready_bg";
            setPlayerResult(PVP_RESULT.PLAY);
            readyIcon.spriteName = "ui_character_icon_" + GameData.getInstance().selectedTrain;
            readyLabel.text = playerInfo.name;
            
            // isClear is a nullable result: null hides the sprite because there is no result yet,
            // true shows clear, and false shows failed.
            if(enemyInfo.isClear == null)
            {
                enemyResult.enabled = false;
            }
            else if(enemyInfo.isClear == true)
            {
                setEnemyResult(PVP_RESULT.CLEAR);
            }
            else
            {
                setEnemyResult(PVP_RESULT.FAILED);
            }
        }
        else
        {
            enemyArrow.SetActive(true);
            readyBg.spriteName = "ui_pvp_in_ready_bg_enemy";
            // The rival-turn banner appears only when the enemy moves.
            enemyTurnPanel.SetActive(true);
            setEnemyResult(PVP_RESULT.PLAY);
            readyIcon.spriteName = "ui_character_icon_" + enemyInfo.trainID;
            readyLabel.text = enemyInfo.name;
            
            if(playerInfo.isClear == null)
            {
                playerResult.enabled = false;
            }
            else if(playerInfo.isClear == true)
            {
                setPlayerResult(PVP_RESULT.CLEAR);
            }
            else
            {
                setPlayerResult(PVP_RESULT.FAILED);
            }
        }
    }
    #endregion

    #region EMITICON
    /// <summary>
    /// Emoticons tagged with TRAIN_ID.update are ignored instead of animated.
    /// </summary>
    public void playEnemyEmoticon(GameData.TRAIN_ID trainID, GameData.EMOTICON_TYPE emoticonType)
    {
        if (trainID != GameData.TRAIN_ID.update)
        {
            enemyEmoticonIcon.GetComponent<EmoticonManager>().showAnimation(trainID, emoticonType);
        }
    }

    /// <summary>
    /// The picker stays hidden until the animation's completion callback re-enables it, which
    /// blocks a second pick during the animation; the choice is also sent to the opponent.
    /// </summary>
    public void onSelectEmoticonAngry()
    {
        playerEmoticonPanel.SetActive(false);
        playerEmoticonIcon.GetComponent<EmoticonManager>().showAnimation(GameData.getInstance().selectedTrain,
            GameData.EMOTICON_TYPE.angry, _completeEmoticonAnimation);
        GPGSManager.getInstance().sendPlayGameEmoticon(GameData.EMOTICON_TYPE.angry);
    }

    public void onSelectEmoticonSad()
    {
        playerEmoticonPanel.SetActive(false);
        playerEmoticonIcon.GetComponent<EmoticonManager>().showAnimation(GameData.getInstance().selectedTrain,
            GameData.EMOTICON_TYPE.sad, _completeEmoticonAnimation);
        GPGSManager.getInstance().sendPlayGameEmoticon(GameData.EMOTICON_TYPE.sad);
    }

    public void onSelectEmoticonSmile()
    {
        playerEmoticonPanel.SetActive(false);
        playerEmoticonIcon.GetComponent<EmoticonManager>().showAnimation(GameData.getInstance().selectedTrain,
            GameData.EMOTICON_TYPE.smile, _completeEmoticonAnimation);
        GPGSManager.getInstance().sendPlayGameEmoticon(GameData.EMOTICON_TYPE.smile);
    }

    private void _completeEmoticonAnimation()
    {
        playerEmoticonPanel.SetActive(true);
    }
    #endregion

    /// <summary>
    /// Called by the countdown in Update; unpauses play and hides the ready panel.
    /// </summary>
    public void pvpStart()
    {
        GameData.getInstance().isPause = false;
        readyPanel.SetActive(false);
    }
}
