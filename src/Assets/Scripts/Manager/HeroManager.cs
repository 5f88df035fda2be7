/*
 * Controls the player train on a block grid, covering its grid coordinates, its sprite clips, its
 * child effect objects and its sounds. initHero resets the coordinates, registers the train clips
 * through AnimationManager and creates the speed-line, booster and move-trail children once,
 * hidden until needed. moveHero shifts both the grid coordinates and the transform by one block,
 * picks a facing clip and plays a turn or move sound. Speed updates rescale clip rates and step a
 * speed level that decides which speed-line clip each facing call shows. Drops end by invoking a
 * stored completion callback, either from a timed coroutine or from the drop clip finishing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class HeroManager : MonoBehaviour
{
    /// <summary>
    /// Cached in Awake; used to play the drop clips directly and to hook their completion callback.
    /// </summary>
    tk2dSpriteAnimator _anim;
    AudioSource _audio;
    AnimationManager _animationManager;

    /// <summary>
    /// Kept in registration order; a duplicate Add stores the observer twice, and List.Remove drops
    /// only the first match, so removals must pair with registrations.
    /// </summary>
    List<IZombieObserver> _observerList = new List<IZombieObserver>();

    // アニメーション
    Action _completeDropAction;
    /// <summary>
    /// Shown only during the second half of runDropAction's two-second drop.
    /// </summary>
    public GameObject dropSprite;
    public GameObject speedPrefab;
    public GameObject dashPrefab;
    public GameObject effectPrefab;
    public GameObject movePrefab;
    public AudioClip moveSound;
    public AudioClip turnSound;

    GameData.HERO_WAY _moveWay;
    /// <summary>
    /// Grid coordinates in blocks, reset to 0 by initHero; UP raises Y, DOWN lowers it, LEFT lowers
    /// X and RIGHT raises it.
    /// </summary>
    int _heroPosX;
    int _heroPosY;
    GameObject _trainEffect;
    GameObject _trainSpeed;
    GameObject _trainDash;
    GameObject _moveEffect;
    string _upAnimationName;
    string _leftAnimationName;
    string _upBoosterAnimationName;
    string _leftBoosterAnimationName;
    string _upLowSpeedAnimationName;
    string _leftLowSpeedAnimationName;
    string _upSpeedAnimationName;
    string _leftSpeedAnimationName;
    string _dashUpAnimationName;
    string _dashLeftAnimationName;
    string _powerDashUpAnimationName;
    string _powerDashLeftAnimationName;
    string _moveUpAnimationName;
    string _moveLeftAnimationName;
    GameData.TrainInfo _trainInfo;                              //電車情報
    /// <summary>
    /// Maps facing to the speed-line clip name; RIGHT shares the left clip because right is drawn
    /// by mirroring. DOWN has no key, and the facing methods never store DOWN in _heroWay because
    /// downward moves reuse the up facing.
    /// </summary>
    Dictionary<GameData.HERO_WAY, string> _lowSpeedAniNameDic = new Dictionary<GameData.HERO_WAY, string>();
    Dictionary<GameData.HERO_WAY, string> _speedAniNameDic = new Dictionary<GameData.HERO_WAY, string>();

    /// <summary>
    /// Speed-line stage: 0 hides the lines, 1 shows the low-speed clips and 2 the full-speed clips.
    /// It only rises in _updateTrainSpeedLevel and is reset to 0 by initHero, showTrainSpeedEffect
    /// and playDropAnimation.
    /// </summary>
    int _speedLevel;

    bool _isDashEffect;
    GameData.DASH_TYPE _dashType;
    bool _isMoveHero;
    /// <summary>
    /// Facing the current speed-line clip was started for; null forces _updateTrainSpeedEffect to
    /// restart the clip on the next facing call.
    /// </summary>
    GameData.HERO_WAY? _nowHeroWay = null;
    /// <summary>
    /// Facing most recently set by playUpAnimation, playLeftAnimation or playRightAnimation.
    /// </summary>
    GameData.HERO_WAY _heroWay;
    GameData.TRAIN_ID _trainID;
    //===============================================================================

    // 座標取得
    public int heroPosX
    {
        get
        {
            return _heroPosX;
        }
    }
    public int heroPosY
    {
        get
        {
            return _heroPosY;
        }
    }

    public GameData.TRAIN_ID trainID
    {
        get
        {
            return _trainID;
        }
    }

    void Awake()
    {
        // Components are looked up on this same GameObject, so the train object must carry a
        // tk2dSpriteAnimator, an AudioSource and an AnimationManager.
        _anim = GetComponent<tk2dSpriteAnimator>();
        _audio = GetComponent<AudioSource>();
        _animationManager = GetComponent<AnimationManager>();
    }

    void Start()
    {
        // Frame events whose eventInt is 1 or 2 on any clip this animator plays now reach
        // AniEventTrigger.
        GetComponent<tk2dSpriteAnimator>().AnimationEventTriggered = AniEventTrigger;
    }

    /// <summary>
    /// Resets the train for a run. _trainInfo has to be assigned first because every clip name is
    /// built from its name, and the effect children must exist before playUpAnimation, which
    /// reaches into them. The dash flag is not touched here, so a dash left on from earlier stays
    /// on.
    /// </summary>
    public void initHero(GameData.TrainInfo trainInfo, float speed)
    {
        _heroPosX = 0;
        _heroPosY = 0;

        _speedLevel = 0;

        _trainInfo = trainInfo;
        _trainID = trainInfo.trainID;

        _setTrainAnimation(speed);
        _setSpeedAnimation(speed);
        _setDashAnimation(speed);
        _setMoveAnimation(speed);
        // With _speedLevel at 0 this call skips the speed-line update and only sets the up clip,
        // the scale and the UP facing.
        playUpAnimation();

        // Clears any facing left over from an earlier run so the first facing call after speed
        // lines appear starts their clip.
        _nowHeroWay = null;
    }

    /// <summary>
    /// Clip names follow "train_" + name + suffix; a train named "red" would give "train_red_up".
    /// The existence checks keep a second initHero from registering the same clip twice, which also
    /// means a later call's speed does not replace an earlier registration's rate.
    /// </summary>
    void _setTrainAnimation(float speed)
    {
        // Booster clips exist only for DASH-special trains and use a fixed 0.05 rate instead of
        // the passed speed.
        if (_trainInfo.special == GameData.CHARACTER_SPECIAL.DASH)
        {
            _upBoosterAnimationName = "train_" + _trainInfo.name + "_booster_up";
            if (!_animationManager.existAnimationName(_upBoosterAnimationName))
            {
                _animationManager.setAnimation(AnimationManager.SPRITE_TYPE.TK2D, _upBoosterAnimationName, 4, 0.05f);
            }
            _leftBoosterAnimationName = "train_" + _trainInfo.name + "_booster_left";
            if (!_animationManager.existAnimationName(_leftBoosterAnimationName))
            {
                _animationManager.setAnimation(AnimationManager.SPRITE_TYPE.TK2D, _leftBoosterAnimationName, 4, 0.05f);
            }
        }
        _upAnimationName = "train_" + _trainInfo.name + "_up";
        if (!_animationManager.existAnimationName(_upAnimationName))
        {
            _animationManager.setAnimation(AnimationManager.SPRITE_TYPE.TK2D, _upAnimationName, 4, speed);
        }
        _leftAnimationName = "train_" + _trainInfo.name + "_left";
        if (!_animationManager.existAnimationName(_leftAnimationName))
        {
            _animationManager.setAnimation(AnimationManager.SPRITE_TYPE.TK2D, _leftAnimationName, 4, speed);
        }
    }

    /// <summary>
    /// The child is created only once; later calls skip straight to hiding it. The name fields and
    /// dictionaries are filled in the same branch, so they stay valid across runs.
    /// </summary>
    void _setSpeedAnimation(float speed)
    {
        if (_trainSpeed == null)
        {
            GameObject clone = Instantiate(speedPrefab) as GameObject;
            clone.transform.parent = this.transform;
            clone.transform.localScale = new Vector3(1.0f, 1.0f, 1);
            clone.transform.localPosition = new Vector3(0, 0, 0);

            _upSpeedAnimationName = "effect_speed_up";
            _leftSpeedAnimationName = "effect_speed_left";

            _speedAniNameDic[GameData.HERO_WAY.UP] = _upSpeedAnimationName;
            _speedAniNameDic[GameData.HERO_WAY.LEFT] = _leftSpeedAnimationName;
            _speedAniNameDic[GameData.HERO_WAY.RIGHT] = _leftSpeedAnimationName;

            _upLowSpeedAnimationName = "effect_speed_low_up";
            _leftLowSpeedAnimationName = "effect_speed_low_left";

            _lowSpeedAniNameDic[GameData.HERO_WAY.UP] = _upLowSpeedAnimationName;
            _lowSpeedAniNameDic[GameData.HERO_WAY.RIGHT] = _leftLowSpeedAnimationName;
            _lowSpeedAniNameDic[GameData.HERO_WAY.LEFT] = _leftLowSpeedAnimationName;

            _trainSpeed = clone;
            // All four speed-line clips start at the passed speed; updateAnimationSpeed later
            // adjusts only the low-speed pair.
            _trainSpeed.GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.TK2D, _upSpeedAnimationName, 4, speed, true);
            _trainSpeed.GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.TK2D, _leftSpeedAnimationName, 4, speed, true);

            _trainSpeed.GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.TK2D, _upLowSpeedAnimationName, 4, speed, true);
            _trainSpeed.GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.TK2D, _leftLowSpeedAnimationName, 4, speed, true);
        }
        // Hidden until _updateTrainSpeedLevel reaches level 1.
        _trainSpeed.SetActive(false);
    }

    void _setDashAnimation(float speed)
    {
        if (_trainDash == null)
        {
            GameObject clone = Instantiate(dashPrefab) as GameObject;
            clone.transform.parent = this.transform;
            clone.transform.localScale = new Vector3(1.0f, 1.0f, 1);
            clone.transform.localPosition = new Vector3(0, 0, 0);
            _trainDash = clone;

            _dashUpAnimationName = "effect_booster1_head";
            _dashLeftAnimationName = "effect_booster1_head_left";
            _powerDashUpAnimationName = "effect_booster2_head";
            _powerDashLeftAnimationName = "effect_booster2_head_left";

            // Sorting order -1 draws the booster head below sprites at order 0 or above in the
            // same sorting layer.
            clone.GetComponent<tk2dSprite>().SortingOrder = -1;

            _trainDash.GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.TK2D, _dashUpAnimationName, 4, speed, true);
            _trainDash.GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.TK2D, _dashLeftAnimationName, 4, speed, true);

            _trainDash.GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.TK2D, _powerDashUpAnimationName, 4, speed, true);
            _trainDash.GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.TK2D, _powerDashLeftAnimationName, 4, speed, true);
        }
        // Stays hidden until setDashEffect(true).
        _trainDash.SetActive(false);
    }

    void _setMoveAnimation(float speed)
    {
        if (_moveEffect == null)
        {
            GameObject clone = Instantiate(movePrefab) as GameObject;
            clone.transform.parent = this.transform;
            clone.transform.localScale = new Vector3(1.0f, 1.0f, 1);
            clone.transform.localPosition = new Vector3(0, 0, 0);
            _moveEffect = clone;

            _moveUpAnimationName = "train_move_up";
            _moveLeftAnimationName = "train_move_left";

            // The move-trail clips are registered with three frames, while the train and effect
            // clips use four.
            _moveEffect.GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.TK2D, _moveUpAnimationName, 3, speed);
            _moveEffect.GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.TK2D, _moveLeftAnimationName, 3, speed);
        }
        // Shown by TrainMoveEffectManager when moveHero plays a trail, hidden here on each init.
        _moveEffect.SetActive(false);
    }

    /// <summary>
    /// Maps frame event numbers to sounds: 1 plays the point sound and 2 the train's own drop
    /// sound; other numbers are ignored.
    /// </summary>
    void AniEventTrigger(tk2dSpriteAnimator anim, tk2dSpriteAnimationClip clip, int index)
    {
        if (clip.frames[index].eventInt == 1)
        {
            playTrainPointSound();
        }
        else if (clip.frames[index].eventInt == 2)
        {
            playTrainDropSound();
        }
    }

    /// <summary>
    /// Only toggles the booster child and stores the dash type. The booster clip itself starts on
    /// the next facing call, and while the flag is set moveHero skips its turn and move sounds.
    /// </summary>
    public void setDashEffect(bool isEffect,GameData.DASH_TYPE dashType)
    {
        _isDashEffect = isEffect;
        if (_isDashEffect)
        {
            _trainDash.SetActive(true);
            _dashType = dashType;
            playStartDashSound();
        }
        else
        {
            _trainDash.SetActive(false);
        }
    }

 

    public void playTrainPointSound()
    {
        string soundFileName = "sound_point";
        _playSound(soundFileName);
    }

    public void playTrainDropSound()
    {
        // Per-train clip path built from the trainID enum name, e.g. "train/sound_" + ID +
        // "_drop".
        string soundFileName = "train/sound_" + _trainInfo.trainID.ToString() + "_drop";
        _playSound(soundFileName);
     
    }

    public void playTrainHornSound()
    {
        string soundFileName = "train/sound_" + _trainInfo.trainID.ToString() + "_horn";
        _playSound(soundFileName);

    }

 

    public void playStartDashSound()
    {
        string soundFileName = "sound_startdash";
        _playSound(soundFileName);

    }

    public void playGetTailSound()
    {
        string soundFileName = "sound_gettail";
        _playSound(soundFileName);
    }

    public void playComboSound(GameData.COMBO_TYPE comboType)
    {
        // The combo type's enum name selects the clip, so each COMBO_TYPE value needs a matching
        // "sound_combo_" clip.
        string soundFileName = "sound_combo_" + comboType.ToString();
        _playSound(soundFileName);
    }

    public void playMoveSound()
    {
        if (GameData.getInstance().configInfo.isOnSound)
        {
            // Looks the train up again in GameData's dictionary by ID string to read its mission
            // type; a missing key would throw KeyNotFoundException.
            GameData.TrainInfo trainInfo = GameData.getInstance().trainInfoDic[_trainInfo.trainID.ToString()];
            if (trainInfo.missionType == GameData.CHARACTER_MISSION.COIN)
            {
                // Trains with the COIN mission play their own rail clip, and all others use the
                // shared moveSound clip.
                string soundFileName = "sound_" + _trainInfo.trainID.ToString() + "_rail";
                _playSound(soundFileName);
            }
            else
            {
                GetComponent<AudioSource>().PlayOneShot(moveSound);
            }
        }
    }

    public void playTurnSound()
    {
        // The turn sound plays only under the SLIDE control type, so other control types make
        // quick moves silent.
        if ((GameData.getInstance().playData.controlType == GameData.CONTROL_TYPE.SLIDE) && GameData.getInstance().configInfo.isOnSound)
        {
            GetComponent<AudioSource>().PlayOneShot(turnSound);
        }
    }

    /// <summary>
    /// Resolves the clip by name through GameData when a name is given and falls back to the passed
    /// clip only for an empty name. Every caller here passes a non-empty name, so the fallback is
    /// not reached from this class.
    /// </summary>
    void _playSound(string soundFileName, AudioClip audioClip = null)
    {
        if (GameData.getInstance().configInfo.isOnSound)
        {
            if (soundFileName != string.Empty)
            {
                _audio.PlayOneShot(GameData.getInstance().getAudioClip(soundFileName));
            }
            else
            {
                _audio.PlayOneShot(audioClip);
            }
        }
    }

    public void hideTrainSpeedEffect()
    {
        _trainSpeed.SetActive(false);
    }

    /// <summary>
    /// Resets to level 0 and re-evaluates, which climbs at most one stage per call. A speed of 0.15
    /// reaches only level 1 here, and the next updateAnimationSpeed call moves it to 2.
    /// </summary>
    public void showTrainSpeedEffect(float speed)
    {
        _speedLevel = 0;
        _updateTrainSpeedLevel(speed);
    }

    /// <summary>
    /// Lower speed values pass the thresholds. At 0.282 or below, level 0 becomes 1 and the lines
    /// appear; at 0.177 or below, level 1 becomes 2. Because the checks are else-if, one call moves
    /// at most one stage.
    /// </summary>
    void _updateTrainSpeedLevel(float speed)
    {
        if ((_speedLevel == 0) && (speed <= 0.282f))
        {
            _trainSpeed.SetActive(true);
            _speedLevel = 1;
        }
        else if ((_speedLevel == 1) && (speed <= 0.177f))
        {
            _speedLevel = 2;
            // Clearing the facing makes the next facing call swap the low clip for the full-speed
            // clip even when the direction has not changed.
            _nowHeroWay = null;
        }
    }

    public void updateAnimationSpeed(float speed)
    {
        // Divides by four, the frame count the train clips were registered with. A speed of 0.2
        // gives 0.05, the rate the booster clips start at.
        float animationSpeed = speed / 4.0f;

        //電車
        GetComponent<AnimationManager>().updateAnimationSpeed(_upAnimationName, animationSpeed);
        GetComponent<AnimationManager>().updateAnimationSpeed(_leftAnimationName, animationSpeed);

        //速度エフェクト
        _trainSpeed.GetComponent<AnimationManager>().updateAnimationSpeed(_upLowSpeedAnimationName, animationSpeed);
        _trainSpeed.GetComponent<AnimationManager>().updateAnimationSpeed(_leftLowSpeedAnimationName, animationSpeed);

        //ブーストエフェクト
        _trainDash.GetComponent<AnimationManager>().updateAnimationSpeed(_dashUpAnimationName, animationSpeed);
        _trainDash.GetComponent<AnimationManager>().updateAnimationSpeed(_dashLeftAnimationName, animationSpeed);

        _trainDash.GetComponent<AnimationManager>().updateAnimationSpeed(_powerDashUpAnimationName, animationSpeed);
        _trainDash.GetComponent<AnimationManager>().updateAnimationSpeed(_powerDashLeftAnimationName, animationSpeed);

        //移動エフェクト
        _moveEffect.GetComponent<AnimationManager>().updateAnimationSpeed(_moveUpAnimationName, animationSpeed);
        _moveEffect.GetComponent<AnimationManager>().updateAnimationSpeed(_moveLeftAnimationName, animationSpeed);

        // The speed stage is advanced after the rates change, so a call can both rescale the clips
        // and promote the speed lines.
        _updateTrainSpeedLevel(speed);
    }

    /// <summary>
    /// Counts seconds from Time.deltaTime while yielding once per fixed update. Nothing shows for
    /// the first second, dropSprite appears from one second, and at two seconds it is hidden and
    /// the callback runs once before the loop exits.
    /// </summary>
    IEnumerator runDropAction(float time)
    {
        float nowTime = 0;

        while (true)
        {
            if (nowTime >= 2.0f)
            {
                dropSprite.SetActive(false);
                _completeDropAction();
                break;
            }
            else if (nowTime >= 1.0f)
            {
                dropSprite.SetActive(true);
            }
            nowTime += Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }
    }

    // オブザーバ登録
    public void setObserver(IZombieObserver observer)
    {
        // Observers added here can be removed later through removeObserver.
        _observerList.Add(observer);
    }

    // オブザーバ削除
    public void removeObserver(IZombieObserver observer)
    {
        _observerList.Remove(observer);
    }

    // 座標設定
    public void setHeroPosition(int posX, int posY)
    {
        // Updates only the grid coordinates; the transform is not moved, so the caller must place
        // the object to match.
        _heroPosX = posX;
        _heroPosY = posY;
    }

    // ヒーロ移動
    public void moveHero(GameData.HERO_WAY way, bool isQuickly = false, bool isDash = false)
    {
        if (way == GameData.HERO_WAY.UP)
        {
            _heroPosY++;
            playUpAnimation(isQuickly);

            // The transform moves by the same one block as the grid coordinate, which keeps the
            // two in step.
            transform.localPosition += new Vector3(0, GameData.BLOCK_HEIGHT, 0);

            if ((isDash == false) && (isQuickly == true))
            {
                _isMoveHero = true;
                _moveEffect.GetComponent<TrainMoveEffectManager>().playAnimation(_moveUpAnimationName);
            }

        }
        else if (way == GameData.HERO_WAY.LEFT)
        {
            _heroPosX--;
            playLeftAnimation(isQuickly);

            transform.localPosition += new Vector3(-GameData.BLOCK_WIDTH, 0, 0);

            if ((isDash == false) && (isQuickly == true))
            {
                _isMoveHero = true;
                _moveEffect.GetComponent<TrainMoveEffectManager>().playAnimation(_moveLeftAnimationName);
            }
        }
        else if (way == GameData.HERO_WAY.RIGHT)
        {
            _heroPosX++;
            playRightAnimation(isQuickly);

            transform.localPosition += new Vector3(GameData.BLOCK_WIDTH, 0, 0);

            if ((isDash == false) && (isQuickly == true))
            {
                _isMoveHero = true;
                // RIGHT reuses the left trail clip, as the facing does.
                _moveEffect.GetComponent<TrainMoveEffectManager>().playAnimation(_moveLeftAnimationName);
            }
        }
        else if (way == GameData.HERO_WAY.DOWN)
        {
            _heroPosY--;
            playUpAnimation(isQuickly);

            transform.localPosition += new Vector3(0, -GameData.BLOCK_HEIGHT, 0);

            if ((isDash == false) && (isQuickly == true))
            {
                _isMoveHero = true;
                _moveEffect.GetComponent<TrainMoveEffectManager>().playAnimation(_moveUpAnimationName);
            }
        }

        // Quick moves give the turn sound and normal moves the move sound; both are muted while
        // the dash effect is on.
        if (_isDashEffect == false)
        {
            if (isQuickly)
            {
                playTurnSound();
            }
            else
            {
                playMoveSound();
            }
        }
    }

    /// <summary>
    /// Restarts the speed-line clip only when the facing changed or _nowHeroWay was cleared, so
    /// repeated moves in one direction do not restart it. For example, at level 1 facing LEFT it
    /// plays the low left clip and sets the SPEED_LEFT sorting order.
    /// </summary>
    void _updateTrainSpeedEffect()
    {
        if (_speedLevel != 0)
        {
            if ((_nowHeroWay == null) || (_nowHeroWay != _heroWay))
            {

                string animationName = string.Empty;
                if (_speedLevel == 1)
                {
                    animationName = _lowSpeedAniNameDic[_heroWay];
                }
                else if (_speedLevel == 2)
                {
                    animationName = _speedAniNameDic[_heroWay];
                }

                // Stays empty only if the level is neither 1 nor 2, which the outer check already
                // rules out.
                if (animationName != string.Empty)
                {
                    _trainSpeed.GetComponent<AnimationManager>().playAnimationLoop(animationName, false);

                    // The up clip and the sideways clips sort against other sprites with separate
                    // layer values.
                    if (_heroWay == GameData.HERO_WAY.UP)
                    {
                        _trainSpeed.GetComponent<tk2dSprite>().SortingOrder = Convert.ToInt32(GameData.GAME_LAYER.SPEED_UP);
                    }
                    else
                    {
                        _trainSpeed.GetComponent<tk2dSprite>().SortingOrder = Convert.ToInt32(GameData.GAME_LAYER.SPEED_LEFT);
                    }
                }
                _nowHeroWay = _heroWay;
            }
        }
    }

    // 電車アニメーション再生
    public void playUpAnimation(bool isQuickly = false)
    {
        // Positive X scale restores the unmirrored sprite after a right-facing call flipped it.
        transform.localScale = new Vector3(GameData.RATIO_X, GameData.RATIO_Y, 1);
        GetComponent<AnimationManager>().playAnimation(_upAnimationName, isQuickly);

        _heroWay = GameData.HERO_WAY.UP;

        _updateTrainSpeedEffect();

        //ダッシュエフェクトアニメーション再生
        if (_isDashEffect)
        {
            _trainDash.transform.Rotate(new Vector3(0, 0, 0));
            // POWER dashes use the second booster set, and any other dash type uses the first.
            if (_dashType == GameData.DASH_TYPE.POWER)
            {
                _trainDash.GetComponent<AnimationManager>().playAnimation(_powerDashUpAnimationName, true);
            }
            else
            {
                _trainDash.GetComponent<AnimationManager>().playAnimation(_dashUpAnimationName, true);
            }
        }
    }
    public void playRightAnimation(bool isQuickly = false)
    {
        // Right facing is the left clip mirrored by a negative X scale; the booster head inherits
        // the mirror as a child.
        transform.localScale = new Vector3(-GameData.RATIO_X, GameData.RATIO_Y, 1);
        GetComponent<AnimationManager>().playAnimation(_leftAnimationName, isQuickly);

        _heroWay = GameData.HERO_WAY.RIGHT;

        _updateTrainSpeedEffect();

        //ダッシュエフェクトアニメーション再生
        if (_isDashEffect)
        {

            if (_dashType == GameData.DASH_TYPE.POWER)
            {
                _trainDash.GetComponent<AnimationManager>().playAnimation(_powerDashLeftAnimationName, true);
            }
            else
            {
                _trainDash.GetComponent<AnimationManager>().playAnimation(_dashLeftAnimationName, true);
            }
        }
    }
    public void playLeftAnimation(bool isQuickly = false)
    {
        transform.localScale = new Vector3(GameData.RATIO_X, GameData.RATIO_Y, 1);
        GetComponent<AnimationManager>().playAnimation(_leftAnimationName, isQuickly);

        _heroWay = GameData.HERO_WAY.LEFT;

        _updateTrainSpeedEffect();

        //ダッシュエフェクトアニメーション再生
        if (_isDashEffect)
        {
            if (_dashType == GameData.DASH_TYPE.POWER)
            {
                _trainDash.GetComponent<AnimationManager>().playAnimation(_powerDashLeftAnimationName, true);
            }
            else
            {
                _trainDash.GetComponent<AnimationManager>().playAnimation(_dashLeftAnimationName, true);
            }
        }
    }

    // 落下アクション
    public void dropAction(Action completeDropAction)
    {
        // Stores the callback that the coroutine invokes at two seconds; a newer drop overwrites
        // an unfinished one's callback.
        _completeDropAction = completeDropAction;
        StartCoroutine(runDropAction(1.0f));
    }

    /// <summary>
    /// Stops the current clip, hides the speed lines and drops the speed stage to 0 before choosing
    /// a drop clip by direction. RIGHT mirrors the left drop in X, and DOWN flips the up drop in Y
    /// while raising the sorting order one above TAIL_GET_EFFECT.
    /// </summary>
    public void playDropAnimation(GameData.HERO_WAY heroWay, Action completeDropAction)
    {
        GetComponent<AnimationManager>().stopAnimation();
        // Hooking completion before Play ensures _completeDropAnimation sees the drop clip end.
        _anim.AnimationCompleted = _completeDropAnimation;
        _completeDropAction = completeDropAction;

        _trainSpeed.SetActive(false);
        _speedLevel = 0;

        string animName = string.Empty;

        if (heroWay == GameData.HERO_WAY.LEFT)
        {
            transform.localScale = new Vector3(GameData.RATIO_X, GameData.RATIO_Y, 1);
            animName = "train_" + _trainInfo.name + "_drop_left";
        }
        else if (heroWay == GameData.HERO_WAY.RIGHT)
        {
            transform.localScale = new Vector3(-GameData.RATIO_X, GameData.RATIO_Y, 1);
            animName = "train_" + _trainInfo.name + "_drop_left";
        }
        else if (heroWay == GameData.HERO_WAY.UP)
        {
            transform.localScale = new Vector3(GameData.RATIO_X, GameData.RATIO_Y, 1);
            animName = "train_" + _trainInfo.name + "_drop_up";
        }
        else if (heroWay == GameData.HERO_WAY.DOWN)
        {
            transform.localScale = new Vector3(GameData.RATIO_X, -GameData.RATIO_Y, 1);
            animName = "train_" + _trainInfo.name + "_drop_up";
            GetComponent<tk2dSprite>().SortingOrder = Convert.ToInt32(GameData.GAME_LAYER.TAIL_GET_EFFECT) + 1;
        }

        _anim.Play(animName);
    }

    void _completeDropAnimation(tk2dSpriteAnimator anim, tk2dSpriteAnimationClip clip)
    {
        // Unhooks itself first so later clips finishing do not run the drop callback again, then
        // stops the animator and runs the callback.
        _anim.AnimationCompleted = null;
        GetComponent<tk2dSpriteAnimator>().Stop();

        _completeDropAction();
    }
}
