/*
 * Sets up the world PvP lobby popup: the player's record, tier and ticket count, and which match
 * buttons appear. In realtime mode only the realtime button shows; otherwise the saved best score
 * unlocks one or two difficulty buttons. A rewarded video button can add tickets, saving the new
 * count and refreshing the label. runNeedPvpTicketAction briefly flashes the ticket label through
 * a coroutine, and a flag blocks overlapping runs until the flash resets itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PvpPopupWorldManager : MonoBehaviour {

    public UILabel winCountLabel;
    public UILabel loseCountLabel;

    public UISprite icon;
    public UISprite iconTier;

    public UILabel nameLabel;

    public GameObject easyButton;
    public UISprite easyButtonText;
    public UILabel easyPvpTicketLabel;

    public GameObject normalButton;
    public UISprite normalButtonText;
    public UILabel normalPvpTicketLabel;

    public GameObject hardButton;
    public UISprite hardButtonText;
    public UILabel hardPvpTicketLabel;

    public GameObject realtimeButton;
    public UISprite realtimeButtonText;
    public UILabel realtimePvpTicketLabel;

    public GameObject pvpVideoButton;

    public UILabel pvpTicketLabel;

    /// <summary>
    /// True while the ticket-label flash coroutine runs; runNeedPvpTicketAction checks it to ignore
    /// repeat requests.
    /// </summary>
    private bool _isNeedPvpTicketAction = false;

    public void initWorldPvp(GameData.TRAIN_ID trainID) {
        updatePvpTicket();
        // Returns the label's color, tween and flag to their idle state each time the popup is set
        // up.
        _initPvpTicketLabel();

        pvpVideoButton.SetActive(false);

        // The video offer shows only when tickets are below 99 and an ad is ready.
        if(GameData.getInstance().playData.pvpTicket < 99 && GameData.getInstance().getIsReadyVideo()) {
            pvpVideoButton.SetActive(true);
        }

        icon.spriteName = "ui_character_icon_" + trainID.ToString();
        winCountLabel.text = GameData.getInstance().playData.pvpWinCount.ToString();
        loseCountLabel.text = GameData.getInstance().playData.pvpLoseCount.ToString();
        nameLabel.text = GameData.getInstance().playData.playerName;

        int bestScore = GameData.getInstance().playData.bestScore;

        // All four buttons start hidden so that only those chosen below end up visible.
        easyButton.SetActive(false);
        normalButton.SetActive(false);
        hardButton.SetActive(false);
        realtimeButton.SetActive(false);

        if (LanguageManager.getInstance().languageType == LanguageManager.LANGUAGE_TYPE.KOREAN) {
            easyButtonText.spriteName = "ui_pvp_button_text_beginner_kr";
            normalButtonText.spriteName = "ui_pvp_button_text_middle_kr";
            hardButtonText.spriteName = "ui_pvp_button_text_higher_kr";
            realtimeButtonText.spriteName = "ui_pvp_button_text_match_kr";
        } else {
            easyButtonText.spriteName = "ui_pvp_button_text_beginner_en";
            normalButtonText.spriteName = "ui_pvp_button_text_middle_en";
            hardButtonText.spriteName = "ui_pvp_button_text_higher_en";
            realtimeButtonText.spriteName = "ui_pvp_button_text_match_en";
        }

        int tierLevel = GPGSManager.getInstance().getPvpTierLevel(GameData.getInstance().playData.pvpWinCount);
        iconTier.spriteName = "ui_pvp_level" + tierLevel.ToString();

        if(GameData.getInstance().pvpType == GameData.PVP_TYPE.REALTIME) {
            realtimeButton.SetActive(true);
        } else {
            // The best score gates difficulty. A score of 700 or more shows hard and normal, with
            // normal shifted to x -35 beside hard. A score from 300 to 699 shows normal alone at x
            // 0, and anything below 300 shows easy only. For example, 450 gives a single centered
            // normal button.
            if (bestScore >= 700) {
                hardButton.SetActive(true);
                normalButton.SetActive(true);
                normalButton.transform.localPosition = new Vector3(-35f, -73f, 0f);
            } else if (bestScore >= 300) {
                normalButton.SetActive(true);
                normalButton.transform.localPosition = new Vector3(0f, -73f, 0f);
            } else {
                easyButton.SetActive(true);
            }
        }
    }

    public void onSelectPvpVideoButton() {
        GameData.getInstance().showVideoAds(_completeShowVideo);
    }

    /// <summary>
    /// Called by showVideoAds with whether the video finished. Only a finished video grants 5
    /// tickets, which are written to save data and stored before the label is refreshed.
    /// </summary>
    private void _completeShowVideo(bool isComplete) {
        if (isComplete) {
            GameData.getInstance().playData.pvpTicket += 5;
            SaveData.getInstance().setData(SaveData.SAVE_DATA.PVP_TICKET, GameData.getInstance().playData.pvpTicket.ToString());
            SaveData.getInstance().updateSaveData();
            updatePvpTicket();
        }

        // After a video, the button's visibility depends only on whether another ad is ready.
        if (GameData.getInstance().getIsReadyVideo()) {
            pvpVideoButton.SetActive(true);
        } else {
            pvpVideoButton.SetActive(false);
        }
    }

    public void runNeedPvpTicketAction() {
        if(_isNeedPvpTicketAction == true) {
            return; 
        }

        _isNeedPvpTicketAction = true;
        StartCoroutine(needPvpTicketAction());
    }

    private void _initPvpTicketLabel() {
        pvpTicketLabel.color = Color.white;
        pvpTicketLabel.GetComponent<TweenColor>().enabled = false;
        _isNeedPvpTicketAction = false;
    }

    /// <summary>
    /// Enables the color tween, then adds up scaled frame time while yielding each fixed update.
    /// After about 0.5 s it resets the label through _initPvpTicketLabel, which also clears the
    /// flag so a later call can flash again.
    /// </summary>
    IEnumerator needPvpTicketAction() {
        float nowTime = 0f;
        pvpTicketLabel.GetComponent<TweenColor>().enabled = true;

        while (true) {
            if(nowTime >= 0.5f) {
                _initPvpTicketLabel();
                break;
            }

            nowTime += Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }
    }

    public void updatePvpTicket() {
        int nowPvpTicket = GameData.getInstance().playData.pvpTicket;
        pvpTicketLabel.text = nowPvpTicket.ToString();
        Debug.Log("GPGS WORLD MATCH PVP TICKET = " + nowPvpTicket);
    }
}
