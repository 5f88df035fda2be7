/*
 * Shows a connecting label whose trailing dots cycle every 0.1 s, and can hide itself after a set
 * time. showConnectPopup activates the object and sets the text and optional timeout. Update
 * animates the dots and, once a timed popup's time has elapsed, asks the main game to hide the
 * connect panel. closeConnectPopup runs the stored callback and deactivates the object.
 */
using UnityEngine;
using System;

public class ConnectPopupManager : MonoBehaviour
{
    public UILabel connectLabel;

    private float _nowTime = 0;

    private int _aniIndex = 0;
    private string _aniText = string.Empty;

    private string _connectText = string.Empty;

    private bool _isShowTime = false;

    private float _nowShowTime = 0;
    private float _showTime = 0;
    private Action _completeShowTime;
	
	// Update is called once per frame
	void Update () {
        // Once 0.1 s or more has built up, the dots advance one step and the timer restarts from
        // zero.
        if(_nowTime >= 0.1f) {
            _updateConnectText();
            _nowTime = 0;
        }
        _nowTime += Time.deltaTime;

        // Runs only for timed popups. The elapsed time resets to zero when it fires, so a popup
        // that stays active would fire again after another showTime.
        if(_isShowTime) {
            if(_nowShowTime >= _showTime) {
                _nowShowTime = 0;
                GameData.getInstance().getMainGame().hideConnectPanel();
            } else {
                _nowShowTime += Time.deltaTime;
            }   
        }
	}

    /// <summary>
    /// The callback is null unless the popup was opened with a positive showTime.
    /// </summary>
    public void closeConnectPopup() {
        _isShowTime = false;
        if(_completeShowTime != null) {
            _completeShowTime();   
        }

        gameObject.SetActive(false);
    }

    private void _updateConnectText() {
        _aniIndex++;

        // Cycles 1, 2, 3, 0, giving ".", "..", "...", then no dots.
        if(_aniIndex > 3) {
            _aniIndex = 0;
        }

        if(_aniIndex == 0) {
            _aniText = string.Empty;
        } else if(_aniIndex == 1) {
            _aniText = ".";
        } else if(_aniIndex == 2) {
            _aniText = "..";
        } else if(_aniIndex == 3) {
            _aniText = "...";
        }

        connectLabel.text = _connectText + _aniText;
    }

    /// <summary>
    /// A showTime of zero or less (the default is -1) keeps the popup open until it is closed, and
    /// any callback is dropped. _aniIndex is reset so the next tick shows ".".
    /// </summary>
    public void showConnectPopup(string text, float showTime = -1, Action completeShowTime = null) {
        gameObject.SetActive(true);
        
        _aniIndex = 0;
        _connectText = text;
        connectLabel.text = text;
        
        _isShowTime = false;
        _nowShowTime = 0;
        _completeShowTime = null;
        if(showTime > 0) {
            _isShowTime = true;
            _showTime = showTime;
            _completeShowTime = completeShowTime;
        }

    }
}
