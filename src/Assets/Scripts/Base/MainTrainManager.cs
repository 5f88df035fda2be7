/*
 * Drives the train shown on the main screen. It plays the selected train's hero and tail
 * animations, sets the rail sprites and tile panel for a map, and respawns a smoke puff on a
 * timer. startAnimation reads the selected train from GameData, turns smoke on for it, picks and
 * saves the tail, and sets the smoke interval to 0.6 seconds. Update counts time and calls
 * _createTrainDust at each interval. The smoke's x position comes from whichever move method ran
 * last, and that method also places the hero.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainTrainManager : MonoBehaviour {

    public GameObject mainHeroObject;
    public GameObject mainTailObject;
    public GameObject mainDustPrefab;
    public GameObject mainTilePanel;
    public List<GameObject> mainBlockList = new List<GameObject>();

    float _nowTime;
    /// <summary>
    /// This is zero until startAnimation sets it, so the timer check passes every frame before
    /// then. Nothing spawns in that time because _isVisibleDust is still false.
    /// </summary>
    float _dustTime;
    GameData.TRAIN_ID _dustTrainID;
    float _dustPositionX;
    bool _isVisibleDust = false;
    /// <summary>
    /// Holds the one live smoke object so the next spawn can destroy it first, which keeps at most
    /// one puff alive.
    /// </summary>
    GameObject _smokeObject = null;

    void Start () {
        moveRightTrainObject();
    }

    public void startAnimation () {
        GameData.TrainInfo trainInfo = GameData.getInstance().trainInfoDic[GameData.getInstance().selectedTrain.ToString()];
        GameData.TrainData trainData = GameData.getInstance().getTrainData(trainInfo.trainID);

        updateTrainDust(trainInfo.trainID);

        updateHeroAnimation(trainInfo.trainID);        
        int selectedTailSequence = trainData.selectedSequence;
        GameData.TailInfo tailInfo = GameData.getInstance().getSelectTail(trainInfo.trainID, selectedTailSequence);
        // The tail comes from the train's saved selection sequence. It is written to GameData and
        // to save data so the choice persists.
        GameData.getInstance().selectedTail = tailInfo.tailID;
        SaveData.getInstance().setData(SaveData.SAVE_DATA.SELECTED_TAIL, GameData.getInstance().selectedTail.ToString());
        updateTailAnimation(tailInfo.tailID);

        _dustTime = 0.6f;
    }

    public void updateRailList (GameData.MAP_ID mapID, bool isOff = false) {
        // Gives a fixed rail pattern by block index, so mainBlockList can hold at most ten
        // entries. Example: block 3 with isOff set gives "rail_" + map + "_r3_off".
        int[] railType = new int[] {1, 2, 1, 3, 2, 1, 1, 3, 2, 1};
        for (int i = 0; i < mainBlockList.Count; i++) {
            string spriteName = "rail_" + mapID.ToString() + "_r" + railType[i];
            if (isOff) {
                spriteName += "_off";
            }
            mainBlockList[i].GetComponent<tk2dSprite>().SetSprite(spriteName);
        }

        mainTilePanel.GetComponent<MainTileManager>().initTile(mapID, isOff);
    }

    public void updateTrainDust (GameData.TRAIN_ID trainID, bool isVisible = true) {
        _dustTrainID = trainID;
        _isVisibleDust = isVisible;
    }

    public void moveRightTrainObject () {
        _dustPositionX = 35f;
        mainHeroObject.transform.localPosition = new Vector3(35f, -260f, 0f);
    }

    public void moveCenterTrainObject () {
        _dustPositionX = 0f;
        mainHeroObject.transform.localPosition = new Vector3(0f, -260f, 0f);
    }

    public void updateHeroAnimation (GameData.TRAIN_ID trainID) {
        string animName = "train_" + trainID.ToString() + "_left";
        mainHeroObject.GetComponent<tk2dSpriteAnimator>().Play(animName);        
    }

    public void updateTailAnimation (GameData.TAIL_ID tailID, bool isLock = false) {
        string animName = "tail_" + tailID.ToString() + "_left";

        // A locked tail plays the "_lock" clip instead of the "_left" clip.
        if (isLock) {
            animName = "tail_" + tailID.ToString() + "_lock";
        }

        mainTailObject.GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.TK2D, animName, 4, 0.15f, false);
        mainTailObject.GetComponent<AnimationManager>().playAnimationLoop(animName);        
    }

    void _createTrainDust () {
        if (!_isVisibleDust) {
            return;
        }
        if (_smokeObject != null) {
            Destroy(_smokeObject);
            _smokeObject = null;
        }
        string animName = string.Empty;
        GameData.TrainInfo trainInfo = GameData.getInstance().trainInfoDic[GameData.getInstance().selectedTrain.ToString()];
        animName = "train_" + _dustTrainID.ToString() + "_smoke";

        GameObject dustObject = Instantiate(mainDustPrefab) as GameObject;
        dustObject.transform.parent = transform;
        dustObject.transform.localScale = new Vector3(500f, 500f, 1f);
        // The puff is spawned under this object at the current _dustPositionX: 35 after
        // moveRightTrainObject, 0 after moveCenterTrainObject.
        dustObject.transform.localPosition = new Vector3(_dustPositionX, -100f, 0f);
        dustObject.layer = LayerMask.NameToLayer("UI");
        dustObject.GetComponent<tk2dSprite>().SortingOrder = 0;

        _smokeObject = dustObject;

        dustObject.GetComponent<tk2dSpriteAnimator>().Play(animName);
    }

    void Update () {
        if (_nowTime >= _dustTime) {
            _createTrainDust();
            // The timer is reset before this frame's delta is added, so the next spawn comes one
            // interval after this one.
            _nowTime = 0;
        }

        _nowTime += Time.deltaTime;
    }
}
