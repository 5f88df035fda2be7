/*
 * Turns analytics events named by enums into strings and forwards them to PluginManager, either
 * for Google Analytics or for Firebase. Each public overload converts its enum arguments with
 * ToString. The enum member names themselves are therefore the category, action and label text
 * that gets sent, and renaming a member changes the reported event. Callers reach the class
 * through a lazily created shared instance.
 */
using UnityEngine;

public class AnalyticsManager
{
    /// <summary>
    /// Member names are sent verbatim, in lowercase with underscores, as category strings.
    /// </summary>
    public enum ANALYTICS_CATEGORY
    {
        ads,
        coin_use,
        score,
        attendance_total,
        attendance_train,
        stage,
        pvp,
        pvp_level,
        setting,
        pvp_score,
    }

    /// <summary>
    /// Members are grouped into blocks by the category they go with. ANALYTICS_ACTION.score and
    /// ANALYTICS_CATEGORY.score share a name but belong to separate enums.
    /// </summary>
    public enum ANALYTICS_ACTION
    {
        video,
        coin_train,
        coin_tail,
        coin_continue,
        coin_dash,
        best,
        total,

        level,
        stage_clear,
        stage_failed,

        pvp_connect,
        pvp_result,

        pvp_level_easy,
        pvp_level_normal,
        pvp_level_hard,

        control,
        score
    }


    public enum ANALYTICS_LABEL
    {
        ticket_shop,
        continue_popup,
        result_popup,
        mission,
        result_bonus,

        pvp_overtime,
        pvp_clear,
        pvp_failed,

        control_button,
        control_slide,

        coin_dash_normal,
        coin_dash_power
    }

    private static AnalyticsManager _analyticsManager;

    public AnalyticsManager() { }

    public static AnalyticsManager getInstance()
    {
        if (_analyticsManager == null)
            _analyticsManager = new AnalyticsManager();

        return _analyticsManager;
    }

    /// <summary>
    /// Every Google Analytics overload ends here, so this is the single place where the strings
    /// leave this class.
    /// </summary>
    private void _sendGoogleAnalytics(string category, string action, string label)
    {
        PluginManager.getInstance().sendGoogleAnalytics(category, action, label);
    }

    public void sendGoogleAnalytics(ANALYTICS_CATEGORY category, ANALYTICS_ACTION action, ANALYTICS_LABEL label)
    {
        _sendGoogleAnalytics(category.ToString(), action.ToString(), label.ToString());
    }

    public void sendGoogleAnalytics(ANALYTICS_CATEGORY category, ANALYTICS_ACTION action, string label)
    {
        _sendGoogleAnalytics(category.ToString(), action.ToString(), label);
    }

    /// <summary>
    /// For actions that have no enum member; the caller's string is sent unchanged.
    /// </summary>
    public void sendGoogleAnalytics(ANALYTICS_CATEGORY category, string action, string label)
    {
        _sendGoogleAnalytics(category.ToString(), action, label);
    }

    /// <summary>
    /// Firebase counterpart of _sendGoogleAnalytics; the Firebase overloads below all pass through
    /// it.
    /// </summary>
    private void _sendFirebase(string category, string action, string label)
    {
        PluginManager.getInstance().sendFirebase(category, action, label);
    }

    public void sendFirebase(ANALYTICS_CATEGORY category, ANALYTICS_ACTION action, ANALYTICS_LABEL label)
    {
        _sendFirebase(category.ToString(), action.ToString(), label.ToString());
    }

    public void sendFirebase(ANALYTICS_CATEGORY category, ANALYTICS_ACTION action, string label)
    {
        _sendFirebase(category.ToString(), action.ToString(), label);
    }
}
