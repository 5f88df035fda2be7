/*
 * Runs a popup where the player picks real-time or turn-based PvP, with Korean or English button
 * art chosen by the current language. While it is enabled, it keeps PVP_SELECT in GameData's
 * shared popup type list, and it removes the entry on disable. Picking a mode hides this popup
 * first. It then activates the main UI's PvP panel and calls its initPvp with the chosen type.
 */
using UnityEngine;
using System.Collections.Generic;

public class PvpSelectPopupManager : MonoBehaviour {

    public GameObject realtimeButton;
    public GameObject turnbaseButton;

    void OnEnable()
    {
        // The Contains check keeps a single entry even if the popup is enabled several times.
        if (!GameData.getInstance().popupTypeList.Contains(GameData.POPUP_TYPE.PVP_SELECT))
        {
            GameData.getInstance().popupTypeList.Add(GameData.POPUP_TYPE.PVP_SELECT);
        }
    }

    void OnDisable()
    {
        if (GameData.getInstance().popupTypeList.Contains(GameData.POPUP_TYPE.PVP_SELECT))
        {
            GameData.getInstance().popupTypeList.Remove(GameData.POPUP_TYPE.PVP_SELECT);
        }
    }


    public void initPvpSelectPopup () {
        // Every language other than Korean falls back to the English sprites.
        if (LanguageManager.LANGUAGE_TYPE.KOREAN == LanguageManager.getInstance().languageType)
        {
            realtimeButton.GetComponent<UISprite>().spriteName = "ui_pvp_button_real_kr";
            turnbaseButton.GetComponent<UISprite>().spriteName = "ui_pvp_button_turn_kr";
        } else
        {
            realtimeButton.GetComponent<UISprite>().spriteName = "ui_pvp_button_real_en";
            turnbaseButton.GetComponent<UISprite>().spriteName = "ui_pvp_button_turn_en";
        }
    }
	
	public void onSelectRealtime ()
    {
        // Hiding this popup first runs OnDisable, so PVP_SELECT leaves the popup list before the
        // PvP panel opens.
        onSelectClose();
        GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().pvpUI.SetActive(true);
        GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().pvpUI.GetComponent<PvpPopupManager>().initPvp(GameData.PVP_TYPE.REALTIME);
    }

	public void onSelectTurnbase ()
    {
        onSelectClose();
        GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().pvpUI.SetActive(true);
        GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().pvpUI.GetComponent<PvpPopupManager>().initPvp(GameData.PVP_TYPE.TURNBASE);
    }

    public void onSelectClose()
    {
        gameObject.SetActive(false);
    }
}
