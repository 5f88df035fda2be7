/*
 * Receives string messages from the native platform layer and applies them to game state: session
 * start, install and video-ad status, and in-app purchase results. Purchases are checked with a
 * server. The result JSON is parsed, its receipts are sent through RequestServer, and an 8 second
 * timeout starts. The server response arrives in HandleOnHttpRequest, which either reports failure
 * or grants the item. RequestServer.isProvideDic, keyed by request id, is shared by the response
 * handler, the timeout and the granting code. A request already marked provided is not granted
 * again and does not trigger the timeout's failure message.
 */
using UnityEngine;
using System.Collections;
using System;
using LitJson;

public class NativeConnect : MonoBehaviour {

    bool _isRegisterVerificationHandler = false;

    /// <summary>
    /// Runs at session start: sets the language from the system, stores the uuid, then updates the
    /// title and the attendance popup.
    /// </summary>
    void StartGame (string uuid) {
        SystemLanguage systemLanguage = Application.systemLanguage;
        LanguageManager.getInstance().setLanguage(systemLanguage);

        GameData.getInstance().uuid = uuid;
        GameData.getInstance().getMainGame().updateMainTitle();

        GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().showAttendPopup();

        int nowDay = GameData.getInstance().getNowDay();
        
        // On a new day the slot reward count and start time reset to 0, and all three values are
        // saved together.
        if (GameData.getInstance().playData.slotUpdateDate != nowDay) {
            GameData.getInstance().playData.slotUpdateDate = nowDay;
            GameData.getInstance().slotRewardCount = 0;
            GameData.getInstance().startTimeSlot = 0;
            SaveData.getInstance().setData(SaveData.SAVE_DATA.SLOT_REWARD_COUNT, GameData.getInstance().slotRewardCount.ToString());
            SaveData.getInstance().setData(SaveData.SAVE_DATA.SLOT_START_TIME, GameData.getInstance().startTimeSlot.ToString());
            SaveData.getInstance().setData(SaveData.SAVE_DATA.SLOT_UPDATE_DATE, GameData.getInstance().playData.slotUpdateDate.ToString());
            SaveData.getInstance().updateSaveData();
        }

        // Interstitial timing starts from this moment's Time.time.
        GameData.getInstance().playData.interstitialStartTime = Time.time;        

        AnalyticsManager.getInstance().sendGoogleAnalytics(AnalyticsManager.ANALYTICS_CATEGORY.score, AnalyticsManager.ANALYTICS_ACTION.best, GameData.getInstance().getBestScoreText(GameData.getInstance().playData.bestScore));
        AnalyticsManager.getInstance().sendGoogleAnalytics(AnalyticsManager.ANALYTICS_CATEGORY.score, AnalyticsManager.ANALYTICS_ACTION.total, GameData.getInstance().getTotalScoreText(GameData.getInstance().playData.totalScore));

        // The control type defaults to slide; only BUTTON reports the button label.
        AnalyticsManager.ANALYTICS_LABEL controlTypeValue = AnalyticsManager.ANALYTICS_LABEL.control_slide;

        if (GameData.getInstance().playData.controlType == GameData.CONTROL_TYPE.BUTTON) {
            controlTypeValue = AnalyticsManager.ANALYTICS_LABEL.control_button;
        }

        AnalyticsManager.getInstance().sendGoogleAnalytics(AnalyticsManager.ANALYTICS_CATEGORY.setting, AnalyticsManager.ANALYTICS_ACTION.control, controlTypeValue);
    }

    void IsInstallInfiniteStaircase (string isInstall) {
        // Convert.ToBoolean accepts only "True" or "False", ignoring case, and throws a
        // FormatException for any other text.
        GameData.getInstance().isInstallInfiniteStaircase = System.Convert.ToBoolean(isInstall);
    }

    void lockVideoAd (string requestData) {
    }

    void isLoadedVideoAd (string isLoaded) {
        Debug.Log("IS LOADED VIDEO = " + isLoaded);
        // Forwarded only when a listener is assigned, with the string parsed the same way as
        // above.
        if (GameData.getInstance().isLoadVideo != null) {
            GameData.getInstance().isLoadVideo(System.Convert.ToBoolean(isLoaded));
        }        
    }

    void completeVideoAd (string isComplete) {
        if (GameData.getInstance().completeVideoAds != null) {
            GameData.getInstance().completeVideoAds(System.Convert.ToBoolean(isComplete));
        }        
    }

    void resumePurchaseItem (string resultData) {
        Debug.Log("PROMO CODE RESTORE PURCHASE = " + resultData);
        // Restored purchases show the connect panel before verification; fresh purchases go
        // straight to verification.
        GameData.getInstance().getMainGame().showConnectPanel("connect");
        _checkVerification(resultData);
    }

    void completePurchaseItem (string resultData) {
        Debug.Log("INAPP COMPLETE PURCHASE ITEM = " + resultData);
        _checkVerification(resultData);
    }

    void restoreItem (string resultData) {
    }

    void failedPurchaseItem (string resultData) {
        PluginManager.getInstance().showMessageBox(LanguageManager.getInstance().getTranslateMessage(GameData.TRANSLATE_MESSAGE_TYPE.PURCHASE_FAILED));
        // After the translated failure message, the connect panel is closed.
        GameData.getInstance().getMainGame().hideConnectPanel();
    }

    void restoreEmpty (string resultData) {
        PluginManager.getInstance().showMessageBox(LanguageManager.getInstance().getTranslateMessage(GameData.TRANSLATE_MESSAGE_TYPE.RESTORE_EMPTY));
        GameData.getInstance().getMainGame().hideConnectPanel();
    }

    void _checkVerification (string resultData) {
        // The response handler is subscribed once per instance, so later purchases reuse it rather
        // than stacking subscriptions.
        if (_isRegisterVerificationHandler == false) {
            RequestServer.getInstance().OnHttpRequestVerification += HandleOnHttpRequest;
            _isRegisterVerificationHandler = true;
        }

        JsonData jd = JsonMapper.ToObject(resultData);

        // itemIndex must be numeric text, or Convert.ToInt32 throws before any request is sent.
        int inappID = System.Convert.ToInt32(jd["itemIndex"].ToString()); 
        string receipt1 = jd["receipt1"].ToString();
        string receipt2 = jd["receipt2"].ToString();
        int requestID = RequestServer.getInstance().requestInappReceipt(inappID, receipt1, receipt2);
        // Starts the 8 second timeout for this request.
        StartCoroutine(checkConnectTime(8f, requestID));
    }

    void _stopVerification (int requestID) {
        Debug.Log("PROMO CODE STOP VERIFICATION");
        // The timeout checks the request just before RequestServer's current
        // verificationRequestID. If that request was already provided, no failure is shown.
        int stopRequestID = RequestServer.getInstance().verificationRequestID - 1;
        if (RequestServer.getInstance().isProvideDic.ContainsKey(stopRequestID)) {
            if (RequestServer.getInstance().isProvideDic[stopRequestID] == true) {
                return;
            }
        }
        GameData.getInstance().getMainGame().hideConnectPanel();
        PluginManager.getInstance().showMessageBox(LanguageManager.getInstance().getTranslateMessage(GameData.TRANSLATE_MESSAGE_TYPE.PURCHASE_FAILED));
    }

    IEnumerator checkConnectTime (float fTime, int requestID) {
        // Adds up frame time while yielding on each fixed update step, and calls _stopVerification
        // once fTime is reached.
        float nowTime = 0f;
        
        while (true) {
            if (nowTime >= fTime) {
                _stopVerification(requestID);
                break;
            }
            nowTime += Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }
    }

    void _provideItem (GameData.INAPP_ID itemID, bool isRestoreItem = false) {        
        // Closes the connect panel first. isRestoreItem only suppresses the completion message at
        // the end.
        GameData.getInstance().getMainGame().hideConnectPanel();

        Debug.Log("INAPP PROVIDE ITEM = " + itemID);

        // Dash ticket and coin items add the amount configured in GameData, cast to int, then save
        // the new total.
        if (itemID == GameData.INAPP_ID.GEM_1) {
        } else if (itemID == GameData.INAPP_ID.GEM_2) {
        } else if (itemID == GameData.INAPP_ID.GEM_3) {
        } else if (itemID == GameData.INAPP_ID.DASH_TICKET_1) {
            GameData.getInstance().playData.dashTicket += (int)GameData.getInstance().ITEM_DASH_TICKET_1;
            SaveData.getInstance().setData(SaveData.SAVE_DATA.DASH_TICKET, GameData.getInstance().playData.dashTicket.ToString());
            SaveData.getInstance().updateSaveData();
        } else if (itemID == GameData.INAPP_ID.DASH_TICKET_2) {
            GameData.getInstance().playData.dashTicket += (int)GameData.getInstance().ITEM_DASH_TICKET_2;
            SaveData.getInstance().setData(SaveData.SAVE_DATA.DASH_TICKET, GameData.getInstance().playData.dashTicket.ToString());
            SaveData.getInstance().updateSaveData();
        } else if (itemID == GameData.INAPP_ID.DASH_TICKET_3) {
            GameData.getInstance().playData.dashTicket += (int)GameData.getInstance().ITEM_DASH_TICKET_3;
            SaveData.getInstance().setData(SaveData.SAVE_DATA.DASH_TICKET, GameData.getInstance().playData.dashTicket.ToString());
            SaveData.getInstance().updateSaveData();
        } else if (itemID == GameData.INAPP_ID.COIN_1) {
            GameData.getInstance().playData.coinCount += (int)GameData.getInstance().ITEM_COIN_1;
            SaveData.getInstance().setData(SaveData.SAVE_DATA.COIN_COUNT, GameData.getInstance().playData.coinCount.ToString());
            SaveData.getInstance().updateSaveData();
        } else if (itemID == GameData.INAPP_ID.COIN_2) {
            GameData.getInstance().playData.coinCount += (int)GameData.getInstance().ITEM_COIN_2;
            SaveData.getInstance().setData(SaveData.SAVE_DATA.COIN_COUNT, GameData.getInstance().playData.coinCount.ToString());
            SaveData.getInstance().updateSaveData();
        } else if (itemID == GameData.INAPP_ID.COIN_3) {
            GameData.getInstance().playData.coinCount += (int)GameData.getInstance().ITEM_COIN_3;
            SaveData.getInstance().setData(SaveData.SAVE_DATA.COIN_COUNT, GameData.getInstance().playData.coinCount.ToString());
            SaveData.getInstance().updateSaveData();
        }

        // The listener is notified after any grant; restored items skip the completion message.
        if (GameData.getInstance().completePurchaseItem != null) {
            GameData.getInstance().completePurchaseItem();
        }

        if (isRestoreItem == false) {            
            PluginManager.getInstance().showMessageBox(LanguageManager.getInstance().getTranslateMessage(GameData.TRANSLATE_MESSAGE_TYPE.PURCHASE_COMPLETE));
        }
    }

    void _provideItem (int requestID, GameData.INAPP_ID itemID) {
        // A request already marked provided is skipped, which prevents a double grant. An id that
        // is not in the dictionary is granted without being recorded.
        if (RequestServer.getInstance().isProvideDic.ContainsKey(requestID)) {            
            if (RequestServer.getInstance().isProvideDic[requestID] == true) {
                return;
            }
            RequestServer.getInstance().isProvideDic[requestID] = true;
        }
        
        Debug.Log("PROMO CODE INAPP PROVIDE ITEM = " + itemID);
        _provideItem(itemID);
    }

    void HandleOnHttpRequest (int id, string resData) {
        StopCoroutine("checkConnectTime");
        Debug.Log("PROMO CODE INAPP RESPONSE DATA = " + resData);
        GameData.getInstance().getMainGame().hideConnectPanel();

        // An empty response, or any error other than -1, marks the request as handled in
        // isProvideDic and shows the failure message.
        if (resData == string.Empty) {
            RequestServer.getInstance().isProvideDic[id] = true;
            PluginManager.getInstance().showMessageBox(LanguageManager.getInstance().getTranslateMessage(GameData.TRANSLATE_MESSAGE_TYPE.PURCHASE_FAILED));
            return;
        }

        JsonData jd = JsonMapper.ToObject(resData);

        // An error value of -1 is the only success result.
        int error = System.Convert.ToInt32(jd["error"].ToString());

        if (error != -1) {
            RequestServer.getInstance().isProvideDic[id] = true;
            PluginManager.getInstance().showMessageBox(LanguageManager.getInstance().getTranslateMessage(GameData.TRANSLATE_MESSAGE_TYPE.PURCHASE_FAILED));
            return;
        }

        int inappID = System.Convert.ToInt32(jd["itemIndex"].ToString());
        // The numeric itemIndex is cast straight to INAPP_ID.
        GameData.INAPP_ID provideItemID = (GameData.INAPP_ID)inappID;
        _provideItem(id, provideItemID);
    }
}
