/*
 * Drives the in-game HUD for a realtime PvP match. setEnemyScore receives the opponent's reported
 * score and drop flag. Update then counts the shown enemy score up one point at a time, so the gap
 * closes in about half a second, and turns the enemy train every few points. Once the shown score
 * reaches the target and a drop was reported, the enemy train plays its drop action and updates
 * stop. Emoticon handlers show the player's pick locally, send it to the opponent and hide the
 * picker until the animation ends.
 */
using UnityEngine;
using System;

public class PvpRealtimeGameUIManager : MonoBehaviour {

    public UILabel playerNameLabel;
    public UILabel enemyNameLabel;

    public GameObject enemyTrain;

    public UILabel playerScoreLabel;
    public UILabel enemyScoreLabel;

    public GameObject playerEmoticonPanel;
    public GameObject playerEmoticonIcon;
    public GameObject enemyEmoticonIcon;

    /// <summary>
    /// _nowEnemyScore is the value on screen and _enemyScore the latest reported target; Update
    /// moves the first toward the second.
    /// </summary>
    private int _nowEnemyScore;
    private int _enemyScore;
    /// <summary>
    /// Score steps left before the enemy train turns. It starts at 5 and is refilled with a value
    /// from 5 to 9.
    /// </summary>
    private int _enemyRandomWayCount;
    private bool _isDrop;

    private float _nowTime;
    private float _updateTime;

    /// <summary>
    /// Set at the end of initPvpRealtimeGameUI and cleared after the drop action, so Update does
    /// nothing before setup or after the drop.
    /// </summary>
    private bool _isActiveEnemy;

    public void initPvpRealtimeGameUI() {
        GPGSManager.PlayerInfo playerInfo = GPGSManager.getInstance().playerInfo;
        GPGSManager.PlayerInfo enemyInfo = GPGSManager.getInstance().enemyInfo;

        playerNameLabel.text = playerInfo.name;
        enemyNameLabel.text = enemyInfo.name;

        enemyTrain.GetComponent<EnemyManager>().initEnemy(GPGSManager.getInstance().enemyInfo.trainID);

        _enemyRandomWayCount = 5;

        playerEmoticonPanel.SetActive(true);
        playerEmoticonIcon.SetActive(false);
        enemyEmoticonIcon.SetActive(false);

        _nowEnemyScore = 0;
        _enemyScore = 0;
        _isDrop = false;

        _updateEnemyScoreLabel();
        updatePlayerScoreLabel();

        _isActiveEnemy = true;
    }

    private void Update() {
        if(_isActiveEnemy == true) {
            if(_nowEnemyScore < _enemyScore) {
                // Adds one point per _updateTime seconds. _nowTime is reset here, and the current
                // frame's delta is still added to it below.
                if(_nowTime >= _updateTime) {
                    _nowEnemyScore += 1;
                    _enemyRandomWayCount -= 1;
                    if(_enemyRandomWayCount == 0) {
                        _setEnemyRandomWayCount();
                    }
                    _updateEnemyScoreLabel();
                    _nowTime = 0f;
                }

                _nowTime += Time.deltaTime;
            } else {
                // The drop waits until the shown score has caught up, so the final count is
                // visible before the train falls.
                if(_isDrop == true) {
                    enemyTrain.GetComponent<EnemyManager>().runDropAction();
                    _isActiveEnemy = false;
                }
            }
        }
    }

    public void _updateEnemyScoreLabel() {
        enemyScoreLabel.text = _nowEnemyScore.ToString();
    }

    public void updatePlayerScoreLabel() {
        playerScoreLabel.text = GPGSManager.getInstance().playerInfo.score.ToString();
    }

    public void onSelectEmoticonAngry() {
        playerEmoticonPanel.SetActive(false);
        // The picker stays hidden until _completeEmoticonAnimation runs, so no second emoticon can
        // be chosen during the animation.
        playerEmoticonIcon.GetComponent<EmoticonManager>().showAnimation(GameData.getInstance().selectedTrain, GameData.EMOTICON_TYPE.angry, _completeEmoticonAnimation);
        GPGSManager.getInstance().sendPlayGameEmoticon(GameData.EMOTICON_TYPE.angry);
    }

    public void onSelectEmoticonSad() {
        playerEmoticonPanel.SetActive(false);
        playerEmoticonIcon.GetComponent<EmoticonManager>().showAnimation(GameData.getInstance().selectedTrain, GameData.EMOTICON_TYPE.sad, _completeEmoticonAnimation);
        GPGSManager.getInstance().sendPlayGameEmoticon(GameData.EMOTICON_TYPE.sad);
    }

    public void onSelectEmoticonSmile() {
        playerEmoticonPanel.SetActive(false);
        playerEmoticonIcon.GetComponent<EmoticonManager>().showAnimation(GameData.getInstance().selectedTrain, GameData.EMOTICON_TYPE.smile, _completeEmoticonAnimation);
        GPGSManager.getInstance().sendPlayGameEmoticon(GameData.EMOTICON_TYPE.smile);
    }

    private void _completeEmoticonAnimation() {
        playerEmoticonPanel.SetActive(true);
    }

    private void _setEnemyRandomWayCount() {
        // Integer Random.Range excludes the upper bound, so the new count is 5 to 9. An enemy
        // heading UP turns left or right with even odds, and one heading any other way turns back
        // UP.
        _enemyRandomWayCount = UnityEngine.Random.Range(5, 10);
        GameData.HERO_WAY heroWay;
        if (enemyTrain.GetComponent<EnemyManager>().moveWay == GameData.HERO_WAY.UP) {
            if (UnityEngine.Random.Range(0, 2) == 0) {
                heroWay = GameData.HERO_WAY.LEFT;
            } else {
                heroWay = GameData.HERO_WAY.RIGHT;
            }
        } else if (enemyTrain.GetComponent<EnemyManager>().moveWay == GameData.HERO_WAY.LEFT) {
            heroWay = GameData.HERO_WAY.UP;
        } else {
            heroWay = GameData.HERO_WAY.UP;
        }

        if (heroWay == GameData.HERO_WAY.LEFT) {
            enemyTrain.GetComponent<EnemyManager>().runLeftMove();
        } else if (heroWay == GameData.HERO_WAY.RIGHT) {
            enemyTrain.GetComponent<EnemyManager>().runRightMove();
        } else {
            enemyTrain.GetComponent<EnemyManager>().runUpMove();
        }
    }

    public void playEnemyEmoticon(GameData.TRAIN_ID trainID, GameData.EMOTICON_TYPE emoticonType) {
        // A trainID of update shows no animation.
        if(trainID != GameData.TRAIN_ID.update) {
            enemyEmoticonIcon.GetComponent<EmoticonManager>().showAnimation(trainID, emoticonType, null);
        }
    }

    public void setEnemyScore(int score, bool isDrop) {
        // After a drop has been reported, later scores are ignored, so the target stays at its
        // final value.
        if (_isDrop == true) {
            return;
        }

        _enemyScore = score;
        _isDrop = isDrop;

        Debug.Log("GPGS SET ENEMY SCORE = " + score + "   IS DROP = " + isDrop);

        int distanceScore = _enemyScore - _nowEnemyScore;
        // Spreads the gap over about 0.5 s. For example, a shown score of 10 and a new target of
        // 15 give 5 steps of 0.1 s each.
        _updateTime = 0.5f / distanceScore;
        _nowTime = 0f;
    }
}
