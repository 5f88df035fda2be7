/*
 * Drives one tail segment that trails the hero across a block grid, using tk2d sprites and a
 * sibling AnimationManager component. initObject has to run first: it builds the per-tail clip
 * names, registers them with AnimationManager, and creates two child objects, a "get" indicator
 * and a pickup effect. playGetEffectAnimation sets _isGetTail, and only after that does moveZombie
 * step the segment. Each step moves the local position by one block, plays the matching direction
 * clip, and counts the step in _nowIndex. _isRunAnimation decides whether direction clips play or
 * are held on frame 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZombieManager : MonoBehaviour, IZombieObserver
{
    public enum ZOMBIE_ANIMATION_TYPE
    {
        UP,
        LEFT,
        RIGHT,
        STOP,
    };
    
    /// <summary>
    /// Cached in Awake and used only by playBasicAnimation; every other clip is played through
    /// AnimationManager.
    /// </summary>
    private tk2dSpriteAnimator _anim;

    /// <summary>
    /// Set by initObject and raised by one in each _moveZombieAnimation, so it counts the block
    /// steps taken from the starting index.
    /// </summary>
    private int _nowIndex;
    private GameData.HERO_WAY ? _moveWay;

    private float _moveRange;
    private float _zombieMoveRange;
    private int _sequence;    

    private ZOMBIE_ANIMATION_TYPE _aniType;

    /// <summary>
    /// Starts true in Awake and is set true again by _completeInfectionAnimation.
    /// </summary>
    private bool _isCompleteInfection;

    private Dictionary<GameData.HERO_WAY, bool> _zombieFlagDic = new Dictionary<GameData.HERO_WAY, bool>();

    List<Vector2> _nextPosition = new List<Vector2>();

    private float _nowTime;
    
    private float _nowZombieSpeed;
    private float _zombieSpeed;
    
    private float _heroDistance;

    /// <summary>
    /// Instantiated once per initObject call, so it must be assigned before initObject runs.
    /// </summary>
    public GameObject getPrefab;
    public GameObject getEffectPrefab;

    private string _upAnimationName;
    private string _leftAnimationName;
    private string _rightAnimationName;
    private string _getEffectAnimationName;

    private int _tailSequence;
    /// <summary>
    /// Set by playGetEffectAnimation; moveZombie does nothing while it is false.
    /// </summary>
    private bool _isGetTail;
    /// <summary>
    /// Set by playGetAnimation once the hide sequence has started.
    /// </summary>
    private bool _isGetHide;
    private GameObject _getObject;
    private GameObject _effectObject;

    private GameData.TAIL_ID _tailID;

    /// <summary>
    /// True makes direction clips play; false holds them on frame 0.
    /// </summary>
    private bool _isRunAnimation;
    
    /// <summary>
    /// Pairs a hero direction with a distance.
    /// </summary>
    public class ZombieMoveInfo {
        public GameData.HERO_WAY way;
        public float range;          
        
        public ZombieMoveInfo(GameData.HERO_WAY _way, float _range) {
            way = _way;
            range = _range;           
        }    
    }
    
    private List<ZombieMoveInfo> _nextPositionList = new List<ZombieMoveInfo>();
    
    public bool isCompleteInfection { get { return _isCompleteInfection; } }
    public bool isGetTail { get { return _isGetTail; } }
    public bool isGetHide { get { return _isGetHide; } }
    
    public int nowIndex
    {
        get { return _nowIndex; }
        set { _nowIndex = value; }
    }

    private List<GameData.BLOCK_WAY> _movePositionList = new List<GameData.BLOCK_WAY>();

    /// <summary>
    /// Awake runs before initObject, which later overwrites _nowIndex with the caller's value.
    /// </summary>
    void Awake()
    {
        _anim = GetComponent<tk2dSpriteAnimator>();

        _moveWay = null;
        _nowIndex = 0;
        
        _isCompleteInfection = true;

        _nowTime = 0;
        _zombieSpeed = 0;

        _heroDistance = 1;
        
        _isGetTail = false;
        _isGetHide = false;

        _moveRange = 0.05f;
        
        _aniType = ZombieManager.ZOMBIE_ANIMATION_TYPE.STOP;

        // Seeds a false entry for each of the three directions so later lookups by key find an
        // entry.
        _zombieFlagDic[GameData.HERO_WAY.LEFT] = false;
        _zombieFlagDic[GameData.HERO_WAY.RIGHT] = false;
        _zombieFlagDic[GameData.HERO_WAY.UP] = false;
    }

    /// <summary>
    /// Adds frame time once per fixed-update yield until the total reaches time, then makes exactly
    /// one block move. If time is zero or less, the move happens on the first pass with no yield.
    /// </summary>
    IEnumerator runMoveAnimation(GameData.BLOCK_WAY way, float time) {
        float nowTime = 0;
        
        while(true) {
            if(nowTime >= time) {
                _moveZombieAnimation(way);
                break;
            }
        
            nowTime += Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }
    }
    
    public void setIsRunAnimation(bool isRunAnimation) {        
        _isRunAnimation = isRunAnimation;
    }
    
    /// <summary>
    /// Must be called once after instantiation and before any play, move or speed call, since those
    /// read the clip names and child objects set here.
    /// </summary>
    public void initObject(GameData.TAIL_ID tailID, int tailSequence, int sequence, int nowIndex, float speed) {
        _tailID = tailID;

        _tailSequence = tailSequence;
    
        // Clip names are composed from the tail id, e.g. "tail_" + id + "_up".
        _upAnimationName = "tail_" + tailID.ToString() + "_up";
        _leftAnimationName = "tail_" + tailID.ToString() + "_left";
        _rightAnimationName = "tail_" + tailID.ToString() + "_left";
        
        _getEffectAnimationName = "effect_connect_1_";
        

        // Each clip is registered with AnimationManager so that updateAnimationSpeed and the play
        // calls can refer to it by name.
        GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.TK2D, _upAnimationName, 4, speed, true);
        GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.TK2D, _leftAnimationName, 4, speed, true);
        GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.TK2D, _rightAnimationName, 4, speed, true);    

        _sequence = sequence;
        _nowIndex = nowIndex;
        
        // _zombieMoveRange is never set in Awake, so on the first call it starts at 0. For
        // sequence 3 it becomes -(BLOCK_WIDTH/2)*3, i.e. -1.5 block widths. A second call would
        // subtract again from that value.
        _zombieMoveRange = _zombieMoveRange - ((GameData.BLOCK_WIDTH/2)*sequence);

        // The indicator sits 0.27 units above the segment and loops "tail_get_turn" until
        // playGetAnimation replaces it with the hide clip.
        GameObject g = GameObject.Instantiate(getPrefab) as GameObject;
        g.transform.parent = transform;
        g.transform.localPosition = new Vector3(0, 0.27f, 0);
        g.transform.localScale = new Vector3(1, 1, 1);
        g.GetComponent<tk2dSpriteAnimator>().Play("tail_get_turn");
        _getObject = g;
        
        // The effect is drawn on the TAIL_GET_EFFECT sorting layer and starts hidden. Its
        // completion callback hides it again after each play.
        GameObject e = GameObject.Instantiate(getEffectPrefab) as GameObject;
        e.transform.parent = transform;
        e.transform.localPosition = new Vector3(0, 0, 0);
        e.transform.localScale = new Vector3(1, 1, 1);
        e.GetComponent<tk2dSprite>().SortingOrder = Convert.ToInt32(GameData.GAME_LAYER.TAIL_GET_EFFECT);
        e.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = _completeTailGetEffect;
        e.SetActive(false);
        _effectObject = e;
        
        // Direction clips play by default until setIsRunAnimation(false) is called.
        _isRunAnimation = true;
    }

    /// <summary>
    /// Applies the same speed to all three registered direction clips.
    /// </summary>
    public void updateAnimationSpeed(float speed) {
        GetComponent<AnimationManager>().updateAnimationSpeed(_upAnimationName, speed);
        GetComponent<AnimationManager>().updateAnimationSpeed(_leftAnimationName, speed);
        GetComponent<AnimationManager>().updateAnimationSpeed(_rightAnimationName, speed);
    }
    
    public void setZombieSpeed(float speed) {
        _zombieSpeed = speed;
    }
    
    public void setHeroDistance(int distance) {
        _heroDistance = distance;
    }
    
    public void moveHero(GameData.HERO_WAY way, float range) {

    }
    
    /// <summary>
    /// Stops the body animation and plays the indicator's hide clip. The completion callback is
    /// assigned before Play, so the indicator is deactivated when the clip ends.
    /// </summary>
    public void playGetAnimation() {
        _isGetHide = true;
        GetComponent<AnimationManager>().stopAnimation();
        
        _getObject.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = _completeGetObjectAnimation;
        _getObject.GetComponent<tk2dSpriteAnimator>().Play("tail_get_hide");
    }    

    /// <summary>
    /// Marks the segment as collected, which enables moveZombie, and shows the effect clip.
    /// </summary>
    public void playGetEffectAnimation() {
        _isGetTail = true;
        _effectObject.SetActive(true);
        _effectObject.GetComponent<tk2dSpriteAnimator>().Play("tail_get_effect");
        // The score falls by one per existing tail and is floored at 20. For example, 85 tails
        // gives 15, which is raised to 20.
        int score = 100 - GameData.getInstance().getMainGame().getTailCount();
         
        if(score < 20)
        {
            score = 20;
        }
    }

    void _completeTailGetEffect(tk2dSpriteAnimator anim, tk2dSpriteAnimationClip clip) {
        _effectObject.SetActive(false);
    }
    
    void _completeGetObjectAnimation(tk2dSpriteAnimator anim, tk2dSpriteAnimationClip clip) {
        _getObject.SetActive(false);
    }
    
    void _completeGetEffectAnimation() {
        _effectObject.SetActive(false);
    }
    
    public void moveZombie(GameData.BLOCK_WAY way, float delay) {
        if(_isGetTail) {
            _moveZombieAnimation(way);
        }
    }
    
    /// <summary>
    /// Moves one block in local space: up adds BLOCK_HEIGHT to y, and left or right add
    /// ∓BLOCK_WIDTH to x. Any other BLOCK_WAY value leaves position and animation unchanged but
    /// still increments _nowIndex.
    /// </summary>
    private void _moveZombieAnimation(GameData.BLOCK_WAY way) {

        if(way == GameData.BLOCK_WAY.UP) {
            transform.localPosition += new Vector3(0, GameData.BLOCK_HEIGHT, 0);
            playUpAnimation();
        } else if(way == GameData.BLOCK_WAY.LEFT) {
            transform.localPosition += new Vector3(-GameData.BLOCK_WIDTH, 0, 0);
            playLeftAnimation();
        } else if(way == GameData.BLOCK_WAY.RIGHT) {
            transform.localPosition += new Vector3(GameData.BLOCK_WIDTH, 0, 0);
            playRightAnimation();
        }

        _nowIndex++;
    }

    public void playBasicAnimation()
    {
        // Plays a "train_" clip straight through the tk2d animator, so AnimationManager's state is
        // bypassed.
        string aniName = "train_" + _tailID.ToString() + "_up";
        _anim.Play(aniName);
    }
    
    void _completeInfectionAnimation(tk2dSpriteAnimator anim, tk2dSpriteAnimationClip clip) {
        _isCompleteInfection = true;
    }

    /// <summary>
    /// The stand-by variants loop the direction clip and reset scale to the screen ratio. They
    /// ignore _isRunAnimation.
    /// </summary>
    public void playUpStandByAnimation() {
        transform.localScale = new Vector3(GameData.RATIO_X, GameData.RATIO_Y, 1);
        GetComponent<AnimationManager>().playAnimationLoop(_upAnimationName, false);
    }

    public void playLeftStandByAnimation() {
        transform.localScale = new Vector3(GameData.RATIO_X, GameData.RATIO_Y, 1);
        GetComponent<AnimationManager>().playAnimationLoop(_leftAnimationName, false);
    }

    public void playRightStandByAnimation() {
        // A negative x scale mirrors the sprite to face right.
        transform.localScale = new Vector3(-GameData.RATIO_X, GameData.RATIO_Y, 1);
        GetComponent<AnimationManager>().playAnimationLoop(_rightAnimationName, false);
    }

    public void playLeftAnimation() {
        transform.localScale = new Vector3(GameData.RATIO_X, GameData.RATIO_Y, 1);
        // When run animation is off, the clip is frozen on its first frame instead of playing.
        if(_isRunAnimation) {
            GetComponent<AnimationManager>().playAnimation(_leftAnimationName, false);
        }
        else {
            GetComponent<AnimationManager>().setFrame(_leftAnimationName, 0);
        }
    }

    public void playRightAnimation() {
        transform.localScale = new Vector3(-GameData.RATIO_X, GameData.RATIO_Y, 1);
        if(_isRunAnimation) {
            GetComponent<AnimationManager>().playAnimation(_rightAnimationName, false);
        }
        else {
            GetComponent<AnimationManager>().setFrame(_rightAnimationName, 0);
        }
    }

    /// <summary>
    /// Unlike the left and right variants, this method leaves the scale unchanged. A segment that
    /// last moved right therefore stays mirrored while moving up.
    /// </summary>
    public void playUpAnimation() {
        if(_isRunAnimation) {
            GetComponent<AnimationManager>().playAnimation(_upAnimationName, false);
        }
        else {
            GetComponent<AnimationManager>().setFrame(_upAnimationName, 0);
        }
    }
}
