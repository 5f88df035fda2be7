/*
 * Drives the PVP popup. While enabled, it keeps a PVP_POPUP entry in GameData's popup list.
 * initPvp records the PVP type, picks the title sprite for that type and language, and opens the
 * world tab. The world and friend match buttons ask GPGSManager for a quick game and switch to the
 * match panel, passing activeMatching as the callback that hides the close button.
 * _isStartMatching decides whether the close button shuts the popup or disconnects the player.
 */
using UnityEngine;

public class PvpPopupManager : MonoBehaviour
{
    public GameObject pvpTierPopupPrefab;

    public GameObject pvpTitle;
    public GameObject pvpWorldPanel;
    public GameObject pvpFriendPanel;
    public GameObject pvpTopPanel;
    public GameObject pvpMatchPanel;
         
    public GameObject pvpWorldButton;
    public GameObject pvpFriendButton;
         
    public GameObject closeButton;

    /// <summary>
    /// Refers to the tier popup made by onSelectPvpTierPopupButton. The callback handed to that
    /// popup clears it, and initPvp also sets it back to null.
    /// </summary>
    public GameObject pvpTierPopup;

    /// <summary>
    /// Set only by a friend match and passed on to the match panel, so a world match reuses
    /// whatever name an earlier friend match left.
    /// </summary>
    private string _roomName;

    /// <summary>
    /// Set once a quick game has been requested, and cleared only by initPvp. onSelectCloseButton
    /// reads it to decide between closing and disconnecting.
    /// </summary>
    private bool _isStartMatching;
    private bool _isActiveMatching;
         
    #region ENUM
    public enum PVP_POPUP_TYPE
    {
        WORLD,
        FRIEND,
        MATCH
    }
    #endregion

    #region PROPERTY
    public bool isActiveMatching
    {
        get { return _isActiveMatching; }
    }

    public bool isStartMatching
    {
        get { return _isStartMatching; }
    }
    #endregion

    #region POPUP
    private void OnEnable()
    {
        // The Contains check stops duplicate entries, so the single Remove in OnDisable is enough
        // to clear this popup from the list.
        if (!GameData.getInstance().popupTypeList.Contains(GameData.POPUP_TYPE.PVP_POPUP))
        {
            GameData.getInstance().popupTypeList.Add(GameData.POPUP_TYPE.PVP_POPUP);
        }
    }

    private void OnDisable()
    {
        if (GameData.getInstance().popupTypeList.Contains(GameData.POPUP_TYPE.PVP_POPUP))
        {
            GameData.getInstance().popupTypeList.Remove(GameData.POPUP_TYPE.PVP_POPUP);
        }
    }
    #endregion

    public void initPvp(GameData.PVP_TYPE pvpType)
    {
        // Resetting both flags means a reopened popup starts out closable, even if the last
        // session had begun matching.
        _isActiveMatching = false;
        _isStartMatching = false;

        GameData.getInstance().pvpType = pvpType;
        
        if (pvpType == GameData.PVP_TYPE.REALTIME)
        {
            if (LanguageManager.getInstance().languageType == LanguageManager.LANGUAGE_TYPE.KOREAN)
            {
                pvpTitle.GetComponent<UISprite>().spriteName = "ui_pvp_title_real_kr";
            }
            else
            {
                pvpTitle.GetComponent<UISprite>().spriteName = "ui_pvp_title_real_en";
            }
        }
        else
        {
            if (LanguageManager.getInstance().languageType == LanguageManager.LANGUAGE_TYPE.KOREAN)
            {
                pvpTitle.GetComponent<UISprite>().spriteName = "ui_pvp_title_turn_kr";
            }
            else
            {
                pvpTitle.GetComponent<UISprite>().spriteName = "ui_pvp_title_turn_en";
            }
        }
        
        // Drops the reference to any tier popup from an earlier session; the object itself is not
        // destroyed here.
        pvpTierPopup = null;

        closeButton.SetActive(true);

        _activePvpPopup(PVP_POPUP_TYPE.WORLD);
    }
    
    #region PVP POPUP

    /// <summary>
    /// Each call first hides the match panel and shows the top panel, so switching back from MATCH
    /// to a tab restores the top panel. The MATCH branch then hides the top panel again.
    /// </summary>
    private void _activePvpPopup(PVP_POPUP_TYPE popupType)
    {
        pvpMatchPanel.SetActive(false);
        pvpTopPanel.SetActive(true);

        if (popupType == PVP_POPUP_TYPE.WORLD)
        {
            pvpWorldPanel.SetActive(true);
            pvpWorldPanel.GetComponent<PvpPopupWorldManager>().initWorldPvp(GameData.getInstance().selectedTrain);
            pvpFriendPanel.SetActive(false);

            pvpWorldButton.GetComponent<UISprite>().spriteName = "ui_pvp_button_world";
            pvpFriendButton.GetComponent<UISprite>().spriteName = "ui_pvp_button_friend_off";
        }
        else if (popupType == PVP_POPUP_TYPE.FRIEND)
        {
            pvpWorldPanel.SetActive(false);
            pvpFriendPanel.SetActive(true);
            pvpFriendPanel.GetComponent<PvpPopupFriendManager>().initPvpFriend();

            pvpWorldButton.GetComponent<UISprite>().spriteName = "ui_pvp_button_world_off";
            pvpFriendButton.GetComponent<UISprite>().spriteName = "ui_pvp_button_friend";
        }
        else
        {
            pvpWorldPanel.SetActive(false);
            pvpFriendPanel.SetActive(false);
            pvpTopPanel.SetActive(false);
            pvpMatchPanel.SetActive(true);

            // The match panel gets activeMatching as a callback; when it calls it, the close
            // button is hidden. It also reads isFriendPvp, so callers must set that flag before
            // choosing MATCH.
            pvpMatchPanel.GetComponent<PvpPopupMatchManager>().initPvpMatch(activeMatching, GPGSManager.getInstance().pvpData.isFriendPvp,
                _roomName);
        }
    }

    public void activeMatching()
    {
        _isActiveMatching = true;
        closeButton.SetActive(false);
    }

    public void onSelectWorldButton()
    {
        _activePvpPopup(PVP_POPUP_TYPE.WORLD);
    }

    public void onSelectFriendButton()
    {
        _activePvpPopup(PVP_POPUP_TYPE.FRIEND);
    }

    private void _showWorldMatchPopup(GPGSManager.PVP_LEVEL pvpLevel, uint roomNumber)
    {
        Debug.Log("GPGS WORLD MATCH ON PVP TICKET = " + GameData.getInstance().playData.pvpTicket);
        // With zero tickets no game is requested and both flags stay as they were; only the world
        // panel's ticket action runs.
        if (GameData.getInstance().playData.pvpTicket > 0)
        {
            _isStartMatching = true;
            GPGSManager.getInstance().startQuickGame(pvpLevel, roomNumber);
            // Set after startQuickGame but before the MATCH switch, because _activePvpPopup passes
            // this flag on to the match panel.
            GPGSManager.getInstance().pvpData.isFriendPvp = false;
            _activePvpPopup(PVP_POPUP_TYPE.MATCH);
        }
        else
        {
            pvpWorldPanel.GetComponent<PvpPopupWorldManager>().runNeedPvpTicketAction();
        }
    }

    private void _showFriendMatchPopup(string roomName)
    {
        // An empty room name returns at once, leaving the flags and _roomName unchanged.
        if (roomName == string.Empty)
        {
            return;
        }

        _isStartMatching = true;
        _roomName = roomName;

        uint roomNumber = GPGSManager.getInstance().textToUInt(roomName);

        if (GameData.getInstance().pvpType == GameData.PVP_TYPE.REALTIME)
        {
            // The offset keeps realtime friend rooms apart from turn-based ones. A name that maps
            // to 5 becomes 1005 in realtime mode and stays 5 otherwise.
            roomNumber += 1000;
        }

        GPGSManager.getInstance().startQuickGame(GPGSManager.PVP_LEVEL.NORMAL, roomNumber);
        GPGSManager.getInstance().pvpData.isFriendPvp = true;
        _activePvpPopup(PVP_POPUP_TYPE.MATCH);
    }

    public void onSelectRealtimeButton()
    {
        _showWorldMatchPopup(GPGSManager.PVP_LEVEL.NORMAL, 10u);
    }

    public void onSelectWorldMatchEasyButton()
    {
        _showWorldMatchPopup(GPGSManager.PVP_LEVEL.EASY, 6u);
    }

    public void onSelectWorldMatchNormalButton()
    {
        _showWorldMatchPopup(GPGSManager.PVP_LEVEL.NORMAL, 7);
    }

    public void onSelectWorldMatchHardButton()
    {
        _showWorldMatchPopup(GPGSManager.PVP_LEVEL.HARD, 8);
    }

    public void onSelectFriendMatchButton()
    {
        string roomName = pvpFriendPanel.GetComponent<PvpPopupFriendManager>().roomName;
        _showFriendMatchPopup(roomName);
    }

    public void onSelectPvpTierPopupButton()
    {
        // This local hides the field of the same name; it is copied into the field at the end of
        // the method.
        GameObject pvpTierPopup = Instantiate(pvpTierPopupPrefab);
        // Parented under this popup with zero local position and unit scale, so it sits at the
        // popup's origin at the popup's scale.
        pvpTierPopup.transform.parent = transform;
        pvpTierPopup.transform.localPosition = new Vector3(0, 0, 0);
        pvpTierPopup.transform.localScale = new Vector3(1, 1, 1);
        pvpTierPopup.GetComponent<PvpTierPopupManager>().initPvpTierPopup(_closePvpTierPopup);

        this.pvpTierPopup = pvpTierPopup;
    }

    private void _closePvpTierPopup()
    {
        pvpTierPopup = null;
    }
    #endregion

    public void onSelectCloseButton()
    {
        // Before a match is requested, the popup is hidden. After that, the button only calls
        // disconnectPlayer and leaves the popup active.
        if (!_isStartMatching)
        {
            onClose();
        }
        else
        {
            GPGSManager.getInstance().disconnectPlayer();
        }
    }   

    public void onClose()
    {
        // If the realtime mode was chosen, the mode before it is restored so that closing undoes
        // the switch.
        if (GameData.getInstance().selectedMode == GameData.MODE_ID.REALTIME)
        {
            GameData.getInstance().selectedMode = GameData.getInstance().previousSelectMode;
        }

        gameObject.SetActive(false);
    }
}
