/*
 * Collects a room name for a friend match through the on-screen keyboard. openKeyboard opens it
 * and Update polls it each frame until it is done. Text of at most 20 characters becomes roomName;
 * longer text shows an input error and keeps the previous name.
 */
using UnityEngine;

public class PvpPopupFriendManager : MonoBehaviour 
{
    public UILabel descriptionLabel;
    public UILabel roomNameLabel;
    public UISprite matchLabel;

    private bool _isOpenKeyboard;
    private TouchScreenKeyboard _keyboard;
    private string _roomName;

    #region PROPERTY
    public string roomName
    {
        get { return _roomName; }
    }
    #endregion

    private void Update()
    {
        if (_isOpenKeyboard)
        {
            _openKeyboard();
        }
    }

    #region PVP FRIEND
    /// <summary>
    /// Clears the stored name and label so a reopened popup starts empty, and picks the match
    /// button sprite by language.
    /// </summary>
    public void initPvpFriend()
    {
        _roomName = string.Empty;
        roomNameLabel.text = string.Empty;
        descriptionLabel.text = LanguageManager.getInstance().getFriendPvpDescription();

        if (LanguageManager.getInstance().languageType == LanguageManager.LANGUAGE_TYPE.KOREAN)
        {
            matchLabel.spriteName = "ui_pvp_button_text_match_kr";
        }
        else
        {
            matchLabel.spriteName = "ui_pvp_button_text_match_en";
        }

    }
    #endregion

    #region KEYBOARD
    private void _openKeyboard()
    {
        if (_keyboard.done)
        {
            _isOpenKeyboard = false;

            string text = _keyboard.text;

            // The limit is inclusive: 20 characters are accepted and 21 are rejected.
            if (text.Length <= 20)
            {
                roomNameLabel.text = text;
                _roomName = text;
            }
            else
            {
                GameData.getInstance().getMainGame().showPopup(PopupManager.POPUP_TYPE.OK,
                    LanguageManager.getInstance().getTranslateMessage
                    (GameData.TRANSLATE_MESSAGE_TYPE.INPUT_ERROR), null, null);
            }
            
        }            
    }

    /// <summary>
    /// Opens with empty text, so an earlier name is not prefilled.
    /// </summary>
    public void openKeyboard()
    {
        _keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default);
        _isOpenKeyboard = true;
    }
    #endregion
}
