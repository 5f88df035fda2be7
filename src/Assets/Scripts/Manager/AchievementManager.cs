/*
 * Reports achievements and leaderboard scores through Unity's Social API and opens the achievement
 * and leaderboard screens. One shared instance is created on the first getInstance call.
 * setAchievement reports only when GPGSManager shows a sign-in. Without one it asks the main game
 * to try signing in, and that call's achievement is neither reported nor kept for later. setScore
 * and the two show methods call the platform without checking sign-in first.
 */
using UnityEngine;

using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class AchievementManager
{
    public AchievementManager() { }
    /// <summary>
    /// Backing field for getInstance; null until the first call, then reused for the rest of the
    /// session.
    /// </summary>
    static AchievementManager _achievementManager = null;

    /// <summary>
    /// Creates the shared instance on first use. The constructor is public, so separately built
    /// instances can still exist alongside this one.
    /// </summary>
    public static AchievementManager getInstance()
    {
        if (_achievementManager == null)
            _achievementManager = new AchievementManager();

        return _achievementManager;
    }

    /// <summary>
    /// Maps the enum value to its achievement ID string and reports 100 percent progress for it.
    /// </summary>
    public void setAchievement(GameData.ACHIEVEMENT_TYPE type)
    {
        // A type with no matching case below keeps this initial value when it is reported.
        string achievementId = string.Empty;
        if (GPGSManager.getInstance().isLoginGPGS)
        {

            switch (type)
            {
                case GameData.ACHIEVEMENT_TYPE.ACHIEVEMENT_1:
                    achievementId = "ACHIEVEMENT_ID_1";
                    break;
                case GameData.ACHIEVEMENT_TYPE.ACHIEVEMENT_2:
                    achievementId = "ACHIEVEMENT_ID_2";
                    break;
                case GameData.ACHIEVEMENT_TYPE.ACHIEVEMENT_3:
                    achievementId = "ACHIEVEMENT_ID_3";
                    break;
                case GameData.ACHIEVEMENT_TYPE.ACHIEVEMENT_4:
                    achievementId = "ACHIEVEMENT_ID_4";
                    break;
                case GameData.ACHIEVEMENT_TYPE.ACHIEVEMENT_5:
                    achievementId = "ACHIEVEMENT_ID_5";
                    break;
                case GameData.ACHIEVEMENT_TYPE.ACHIEVEMENT_6:
                    achievementId = "ACHIEVEMENT_ID_6";
                    break;
                case GameData.ACHIEVEMENT_TYPE.ACHIEVEMENT_7:
                    achievementId = "ACHIEVEMENT_ID_7";
                    break;
                case GameData.ACHIEVEMENT_TYPE.ACHIEVEMENT_8:
                    achievementId = "ACHIEVEMENT_ID_8";
                    break;
                case GameData.ACHIEVEMENT_TYPE.ACHIEVEMENT_9:
                    achievementId = "ACHIEVEMENT_ID_9";
                    break;
                case GameData.ACHIEVEMENT_TYPE.ACHIEVEMENT_10:
                    achievementId = "ACHIEVEMENT_ID_10";
                    break;
                case GameData.ACHIEVEMENT_TYPE.ACHIEVEMENT_11:
                    achievementId = "ACHIEVEMENT_ID_11";
                    break;
                case GameData.ACHIEVEMENT_TYPE.ACHIEVEMENT_12:
                    achievementId = "ACHIEVEMENT_ID_12";
                    break;
                case GameData.ACHIEVEMENT_TYPE.ACHIEVEMENT_13:
                    achievementId = "ACHIEVEMENT_ID_13";
                    break;
                case GameData.ACHIEVEMENT_TYPE.ACHIEVEMENT_14:
                    achievementId = "ACHIEVEMENT_ID_14";
                    break;
                case GameData.ACHIEVEMENT_TYPE.ACHIEVEMENT_15:
                    achievementId = "ACHIEVEMENT_ID_15";
                    break;
                case GameData.ACHIEVEMENT_TYPE.ACHIEVEMENT_16:
                    achievementId = "ACHIEVEMENT_ID_16";
                    break;
                case GameData.ACHIEVEMENT_TYPE.ACHIEVEMENT_17:
                    achievementId = "ACHIEVEMENT_ID_17";
                    break;
                case GameData.ACHIEVEMENT_TYPE.ACHIEVEMENT_18:
                    achievementId = "ACHIEVEMENT_ID_18";
                    break;
                case GameData.ACHIEVEMENT_TYPE.ACHIEVEMENT_19:
                    achievementId = "ACHIEVEMENT_ID_19";
                    break;
                    
                case GameData.ACHIEVEMENT_TYPE.ACHIEVEMENT_20:
                    achievementId = "ACHIEVEMENT_ID_20";
                    break;
            }

            // Progress 100.0 reports the achievement as fully complete. The callback ignores
            // isSuccess, so a failed report is neither surfaced nor retried here.
            Social.ReportProgress(achievementId, 100.0, (bool isSuccess) =>
            {
            });
        }
        else
        {
            // Not signed in: this only starts a login attempt. The caller has to call
            // setAchievement again after login for this achievement to be reported.
            GameData.getInstance().getMainGame().tryGPGSLogin();
        }
    }

    /// <summary>
    /// Submits the score to the single leaderboard ID used by this class and logs it. Unlike
    /// setAchievement, it does not check sign-in first.
    /// </summary>
    public void setScore(int score)
    {
        string leaderBoardId = "LEADERBOARD_ID";

        Debug.Log("LEADER BOARD SET SCORE = " + score);
        Social.ReportScore(score, leaderBoardId, (bool isSuccess) =>
        {
            // Logged from the callback without reading isSuccess.
            Debug.Log("LEADER BOARD SET SCORE SUCCESS");
        });
    }

    /// <summary>
    /// Opens the platform's achievement list through Social.
    /// </summary>
    public void showAchiement()
    {
        Social.ShowAchievementsUI();
    }

    /// <summary>
    /// Calls PlayGamesPlatform.Instance directly rather than Social, so that this board's page
    /// opens. It uses the same leaderboard ID as setScore.
    /// </summary>
    public void showLeaderboard()
    {
        string leaderBoardId = "LEADERBOARD_ID";
        PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderBoardId);
    }
}
