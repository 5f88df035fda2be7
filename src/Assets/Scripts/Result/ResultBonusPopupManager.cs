/*
 * Runs the end-of-game bonus popup, which shows the coin bonus and, when a video ad is ready, a
 * button to double it. Pressing the button logs the event to Firebase and Google Analytics, then
 * asks GameData to play the video with a completion callback.
 */
using UnityEngine;


public class ResultBonusPopupManager : MonoBehaviour {

    public UILabel coinLabel;
    public GameObject videoButton;
    public GameObject videoText;

    private int _coinCount;

    // Use this for initialization
    void Start () {
        
    }

    public void initBonusPopup(int coinCount)
    {
        coinLabel.text = coinCount.ToString();
        _coinCount = coinCount;

        if (LanguageManager.LANGUAGE_TYPE.KOREAN == LanguageManager.getInstance().languageType)
        {
            videoText.GetComponent<UISprite>().spriteName = "ui_gameover_bonus_video_kr";
        } else
        {
            videoText.GetComponent<UISprite>().spriteName = "ui_gameover_bonus_video_en";
        }

        // The video button appears only if an ad is ready when the popup is set up.
        if (GameData.getInstance().getIsReadyVideo())
        {
            videoButton.SetActive(true);
        }
        else
        {
            videoButton.SetActive(false);
        }
    }
    public void onSelectBonusVideo()
    {
        AnalyticsManager.getInstance().sendFirebase(AnalyticsManager.ANALYTICS_CATEGORY.ads, AnalyticsManager.ANALYTICS_ACTION.video, AnalyticsManager.ANALYTICS_LABEL.result_bonus);
        AnalyticsManager.getInstance().sendGoogleAnalytics(AnalyticsManager.ANALYTICS_CATEGORY.ads, AnalyticsManager.ANALYTICS_ACTION.video, AnalyticsManager.ANALYTICS_LABEL.result_bonus);

        GameData.getInstance().showVideoAds(_completeShowVideo);
    }

    private void _completeShowVideo(bool isComplete)
    {
        // After a completed video, the label shows twice the bonus and _coinCount is added once
        // more to the stored coins. For example, a bonus of 50 displays 100 and adds 50. The
        // button is then hidden so it cannot be pressed again, and an incomplete video changes
        // nothing.
        if (true == isComplete)
        {
            coinLabel.text = (_coinCount * 2).ToString();
            GameData.getInstance().playData.coinCount += _coinCount;
            GameData.getInstance().updateCoinCount();
            videoButton.SetActive(false);
        }
    }
}
