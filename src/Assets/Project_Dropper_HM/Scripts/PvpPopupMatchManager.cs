/*
 * Fills the PvP matching popup in two steps. initPvpMatch shows the local player's icon, name, win
 * count and tier, and picks the title sprite from the PvP type, the difficulty level and the
 * language. It also puts the opponent slot into a waiting state with a looping empty-slot
 * animation. When an opponent is known, updateEnemyInfo replaces that waiting state with the
 * opponent's icon, name, wins and tier from GPGSManager, then runs the callback that initPvpMatch
 * saved. initPvpMatch has to run before updateEnemyInfo, because the callback field is set only
 * there.
 */
using UnityEngine;
using System;

public class PvpPopupMatchManager : MonoBehaviour {

    public GameObject worldMatchPanel;
    public GameObject friendMatchPanel;

    public UILabel friendRoomNameLabel;
    public UISprite matchTitle;

    public UISprite playerIcon;
    public GameObject playerTier;
    public UILabel playerNameLabel;
    public UISprite playerResult;
    public UILabel playerWinLabel;

    public UISprite enemyIcon;
    public GameObject enemyTier;
    public GameObject enemyEmptyIcon;
    public UILabel enemyNameLabel;
    public UISprite enemyResult;
    public UILabel enemyWinLabel;

    public UILabel descriptionLabel;

    /// <summary>
    /// Callback handed in by initPvpMatch and invoked at the end of updateEnemyInfo, after the
    /// opponent's details are on screen.
    /// </summary>
    private Action _activeMatching;

    public void initPvpMatch(Action activeMatching, bool isFriendPvp = false, string roomName = "") {
        GPGSManager.PlayerInfo playerInfo = GPGSManager.getInstance().playerInfo;

        _activeMatching = activeMatching;

        playerIcon.spriteName = "ui_character_icon_" + GameData.getInstance().selectedTrain; 
        playerNameLabel.text = playerInfo.name;
        playerWinLabel.text = GameData.getInstance().playData.pvpWinCount.ToString();

        // 상단 타이틀 변경.
        if(GameData.getInstance().pvpType == GameData.PVP_TYPE.REALTIME) {
            if(LanguageManager.getInstance().languageType == LanguageManager.LANGUAGE_TYPE.KOREAN) {
                matchTitle.spriteName = "ui_pvp_match_text_realtime_kr";
            } else {
                matchTitle.spriteName = "ui_pvp_match_text_realtime_en";
            }
        } else {
            // Any level other than EASY or NORMAL gets the higher-level title sprite.
            GPGSManager.PVP_LEVEL pvpLevel = GPGSManager.getInstance().pvpData.pvpLevel;
            if(LanguageManager.getInstance().languageType == LanguageManager.LANGUAGE_TYPE.KOREAN) {
                if(pvpLevel == GPGSManager.PVP_LEVEL.EASY) {
                    matchTitle.spriteName = "ui_pvp_match_text_beginner_kr";
                } else if(pvpLevel == GPGSManager.PVP_LEVEL.NORMAL) {
                    matchTitle.spriteName = "ui_pvp_match_text_middle_kr";
                } else {
                    matchTitle.spriteName = "ui_pvp_match_text_higher_kr";
                }
            } else {
                if(pvpLevel == GPGSManager.PVP_LEVEL.EASY) {
                    matchTitle.spriteName = "ui_pvp_match_text_beginner_en";
                } else if(pvpLevel == GPGSManager.PVP_LEVEL.NORMAL) {
                    matchTitle.spriteName = "ui_pvp_match_text_middle_en";
                } else {
                    matchTitle.spriteName = "ui_pvp_match_text_higher_en";
                }
            }
        }

        // 유저 상태 표시.
        enemyNameLabel.enabled = false;
        // Puts the opponent slot into its waiting state; updateEnemyInfo turns the name and tier
        // back on and fills in real values.
        enemyWinLabel.text = "0";
        enemyTier.SetActive(false);

        // 플레이어 TIER 설정.
        int playerTierLevel = GPGSManager.getInstance().getPvpTierLevel(GameData.getInstance().playData.pvpWinCount);
        // The tier sprite name is built from the level number, so level 3 gives ui_pvp_level3.
        playerTier.GetComponent<UISprite>().spriteName = "ui_pvp_level" + playerTierLevel.ToString();

        // 상대 유저가 없으면 빈 이미지 표시.
        string animationName = "ui_pvp_empty_";
        enemyEmptyIcon.SetActive(true);
        // The animation is registered on the AnimationManager only the first time it is missing;
        // later calls reuse it and just restart the loop.
        if(enemyEmptyIcon.GetComponent<AnimationManager>().existAnimationName(animationName) == false) {
            enemyEmptyIcon.GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.NGUI, animationName, 12, 0.1f, false);
        }
        enemyEmptyIcon.GetComponent<AnimationManager>().playAnimationLoop(animationName, false);

        // 설명문 표시.
        descriptionLabel.text = LanguageManager.getInstance().getConnectingRoom();

        // 월드 or 친구 매치에 따른 페널 표시.
        if (isFriendPvp) {
            // For a friend match the title moves from y 45 to 53 and the world panel from y 0 to
            // -3. The title sprite chosen above is replaced here, so the realtime or level title
            // never shows in this mode.
            matchTitle.transform.localPosition = new Vector3(0f, 53f, 0f);
            worldMatchPanel.transform.localPosition = new Vector3(0f, -3f, 0f);

            if(LanguageManager.getInstance().languageType == LanguageManager.LANGUAGE_TYPE.KOREAN) {
                matchTitle.spriteName = "ui_pvp_match_text_match_kr";
            } else {
                matchTitle.spriteName = "ui_pvp_match_text_match_en";
            }

            friendMatchPanel.SetActive(true);
            friendRoomNameLabel.text = roomName;
        } else {
            // The world match restores the default positions and hides the room panel, which
            // matters when the same popup was last used for a friend match.
            matchTitle.transform.localPosition = new Vector3(0f, 45f, 0f);
            worldMatchPanel.transform.localPosition = new Vector3(0f, 0f, 0f);
            friendMatchPanel.SetActive(false);
        }
    }

    public void updateEnemyInfo() {
        GPGSManager.PlayerInfo enemyInfo = GPGSManager.getInstance().enemyInfo;

        enemyEmptyIcon.SetActive(false);
        enemyNameLabel.enabled = true;
        enemyTier.SetActive(true);

        // The tier comes from the opponent's win count through the same getPvpTierLevel mapping
        // used for the player, so both sides are ranked alike.
        int enemyTierLevel = GPGSManager.getInstance().getPvpTierLevel(GPGSManager.getInstance().enemyInfo.winCount);
        enemyTier.GetComponent<UISprite>().spriteName = "ui_pvp_level" + enemyTierLevel.ToString();

        // Only the Korean UI shows a waiting message here; other languages clear the label.
        if (LanguageManager.getInstance().languageType == LanguageManager.LANGUAGE_TYPE.KOREAN) {
            descriptionLabel.text = "상대방 입장중...";
        } else {
            descriptionLabel.text = string.Empty;
        }

        enemyIcon.spriteName = "ui_character_icon_" + enemyInfo.trainID;
        enemyNameLabel.text = enemyInfo.name;
        enemyWinLabel.text = enemyInfo.winCount.ToString();

        // Runs last, after the opponent is shown, and relies on initPvpMatch having stored the
        // callback first.
        _activeMatching();
    }
}
