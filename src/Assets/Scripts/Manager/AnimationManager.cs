/*
 * Plays frame-by-frame sprite animations on its own GameObject by swapping sprite names on a
 * tk2dSprite or an NGUI UISprite. setAnimation registers a named frame list and its time per
 * frame. playAnimation, playAnimationLoop or playAnimationStartDelay then start a countdown from
 * the total duration. Update decrements that countdown, and _runAnimation maps the remaining time
 * to a frame. Only one animation plays at a time. The sprite type from the most recent
 * setAnimation call applies to every registered name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class AnimationManager : MonoBehaviour
{
    /// <summary>
    /// Completion callback for a non-looping play. It runs once when the countdown ends and is then
    /// cleared.
    /// </summary>
    private Action _completeAnimation = null;

    private Dictionary<string, AnimationInfo> _aniDic = new Dictionary<string, AnimationInfo>();
    /// <summary>
    /// Remaining time of the current play. It counts down from maxAniTime toward 0.
    /// </summary>
    private float _nowAniTime;
    private bool _isPlayAnimation = false;
    private bool _isPlayLoop = false;
    private string _currentAnimationName;
    /// <summary>
    /// Shared by all names, so mixing TK2D and NGUI animations on one object does not work as
    /// separate settings.
    /// </summary>
    private SPRITE_TYPE _spriteType;
    public enum SPRITE_TYPE
    {
        TK2D,
        NGUI
    }

    /// <summary>
    /// Holds the frame list in reverse play order, the seconds per frame, and the total duration.
    /// </summary>
    public class AnimationInfo
    {
        private float _aniTime;
        private float _maxAniTime;
        private List<string> _aniList = new List<string>();
        /// <summary>
        /// Last sprite name applied for this animation. It is kept so the same sprite is not set
        /// again every frame.
        /// </summary>
        private string _nowAniName;

        public List<string> aniList
        {
            get
            {
                return _aniList;
            }
            set
            {
                _aniList = value;
            }
        }
        public float aniTime
        {
            get
            {
                return _aniTime;
            }
            set
            {
                _aniTime = value;
            }
        }
        public float maxAniTime
        {
            get
            {
                return _maxAniTime;
            }
            set
            {
                _maxAniTime = value;
            }
        }

        public string nowAniName
        {
            get
            {
                return _nowAniName;
            }
            set
            {
                _nowAniName = value;
            }
        }
    }

    void Start()
    {
    }

    public bool existAnimationName(string aniName)
    {
        if (_aniDic.ContainsKey(aniName) == true)
            return true;

        return false;
    }

    /// <summary>
    /// Registers frames for aniName. Calling it again with an existing name appends to that name's
    /// list rather than replacing it, so its duration grows. For example, "run" with frameCount 3,
    /// speed 0.1 and a start frame gives ["run1","run3","run2","run1"] and a maxAniTime of 0.4.
    /// </summary>
    public void setAnimation(SPRITE_TYPE spriteType, string aniName, int frameCount, float speed, bool isAddStartFrame = true)
    {
        _spriteType = spriteType;

        if (_aniDic.ContainsKey(aniName) == false)
        {
            _aniDic[aniName] = new AnimationInfo();
        }

        // Registering halts any current play.
        _isPlayLoop = false;
        _nowAniTime = 0;
        _isPlayAnimation = false;

        if (isAddStartFrame == true)
        {
            // Stored at index 0 of a new list, so it is the last frame shown before the countdown
            // ends, after the real frames have played through.
            _aniDic[aniName].aniList.Add(aniName + "1");
        }

        for (int i = 0; i < frameCount; i++)
        {
            // Added in reverse (frameCount down to 1) because playback walks the list from the
            // highest index down as time decreases.
            _aniDic[aniName].aniList.Add(aniName + (frameCount - i));
        }

        _aniDic[aniName].aniTime = speed;
        _aniDic[aniName].maxAniTime = _aniDic[aniName].aniList.Count * speed;
    }

    void Update()
    {
        // When the countdown reaches 0, a loop restarts at full duration; a single play stops and
        // fires its callback. No frame is drawn on that update.
        if (_isPlayAnimation == true)
        {
            _nowAniTime -= Time.deltaTime;
            if (_nowAniTime <= 0)
            {
                _nowAniTime = 0;
                if (_isPlayLoop == true)
                {
                    _nowAniTime = _aniDic[_currentAnimationName].maxAniTime;
                }
                else
                {
                    _isPlayAnimation = false;
                    if (_completeAnimation != null)
                    {
                        _completeAnimation();
                        _completeAnimation = null;
                    }
                }
            }
            else
            {
                _runAnimation();
            }
        }
    }

    /// <summary>
    /// Chooses the highest index i whose start time i*aniTime is at or below the remaining time.
    /// With 4 entries at 0.1s, a remaining time of 0.35 gives index 3 ("run1") and 0.15 gives index
    /// 1 ("run2").
    /// </summary>
    private void _runAnimation()
    {
        for (int i = _aniDic[_currentAnimationName].aniList.Count - 1; i >= 0; i--)
        {
            if (_nowAniTime >= i * _aniDic[_currentAnimationName].aniTime)
            {
                string newSpriteName = _aniDic[_currentAnimationName].aniList[i];
                if (_aniDic[_currentAnimationName].nowAniName != newSpriteName)
                {
                    this._setSprite(newSpriteName);
                    _aniDic[_currentAnimationName].nowAniName = newSpriteName;
                }
                break;
            }
        }
    }

    /// <summary>
    /// Looks up the component on every frame change. The object must carry the component that
    /// matches _spriteType.
    /// </summary>
    private void _setSprite(string aniName)
    {
        if (_spriteType == SPRITE_TYPE.TK2D)
        {
            this.GetComponent<tk2dSprite>().SetSprite(aniName);
        }
        else
        {
            this.GetComponent<UISprite>().spriteName = aniName;
        }
    }

    /// <summary>
    /// Unknown names are ignored. A running countdown keeps its current value, so only the
    /// time-to-frame mapping changes at once.
    /// </summary>
    public void updateAnimationSpeed(string aniName, float speed)
    {
        if (_aniDic.ContainsKey(aniName) == true)
        {
            _aniDic[aniName].aniTime = speed;
            _aniDic[aniName].maxAniTime = _aniDic[aniName].aniList.Count * speed;
        }
    }

    /// <summary>
    /// aniName must already be registered, or the dictionary lookup throws. isFirstFrame shows the
    /// last list entry, which is the first frame to play, right away.
    /// </summary>
    public void playAnimation(string aniName, bool isFirstFrame = false, Action completeAnimation = null)
    {
        _isPlayLoop = false;
        _completeAnimation = completeAnimation;

        if (isFirstFrame == true)
        {
            _setSprite(_aniDic[aniName].aniList[_aniDic[aniName].aniList.Count - 1]);
        }

        this._playAnimation(aniName);
    }

    /// <summary>
    /// Hides the sprite component so nothing shows during the delay, then starts playback from a
    /// coroutine on this MonoBehaviour.
    /// </summary>
    public void playAnimationStartDelay(string aniName, float startDelay)
    {
        _isPlayLoop = false;
        // Clears any earlier callback, so a delayed start never fires one.
        _completeAnimation = null;

        if (_spriteType == SPRITE_TYPE.NGUI)
            this.GetComponent<UISprite>().enabled = false;
        else if (_spriteType == SPRITE_TYPE.TK2D)
            this.GetComponent<tk2dSprite>().enabled = false;

        StartCoroutine(playStartDelay(startDelay, aniName));
    }

    IEnumerator playStartDelay(float delayTime, string aniName)
    {
        yield return new WaitForSeconds(delayTime);

        if (_spriteType == SPRITE_TYPE.NGUI)
            this.GetComponent<UISprite>().enabled = true;
        else if (_spriteType == SPRITE_TYPE.TK2D)
            this.GetComponent<tk2dSprite>().enabled = true;

        this._playAnimation(aniName);
    }

    /// <summary>
    /// frameIndex indexes the reversed list, so 0 is the last entry played and Count-1 is the
    /// first.
    /// </summary>
    public void setFrame(string aniName, int frameIndex)
    {
        _setSprite(_aniDic[aniName].aniList[frameIndex]);
    }

    private void _playAnimation(string aniName)
    {
        _currentAnimationName = aniName;
        _nowAniTime = _aniDic[_currentAnimationName].maxAniTime;
        _isPlayAnimation = true;
    }

    /// <summary>
    /// Leaves any callback from an earlier playAnimation in place. A loop never reaches the
    /// completion branch in Update.
    /// </summary>
    public void playAnimationLoop(string aniName, bool isFirstFrame = false)
    {
        _isPlayLoop = true;

        if (isFirstFrame == true)
        {
            _setSprite(_aniDic[aniName].aniList[_aniDic[aniName].aniList.Count - 1]);
        }

        this._playAnimation(aniName);
    }

    /// <summary>
    /// Freezes on the current sprite without running the completion callback.
    /// </summary>
    public void stopAnimation()
    {
        _isPlayAnimation = false;
    }
}
