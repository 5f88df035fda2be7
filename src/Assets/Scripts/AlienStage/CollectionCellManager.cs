/*
 * Drives one cell of the collection list, which shows a train sprite and its tail sprites as
 * locked or unlocked and loops their animations while the cell is selected. initCollectionCell
 * stores the train id and a click callback, switches to rare backgrounds when trainInfo.special is
 * set, then calls updateCollectionCell. updateCollectionCell refills the tail slots from
 * GameData.tailInfoDic and calls stopAnimation, which sets the idle sprites, the lock overlay and
 * the complete mark. cellOn and cellOff toggle the selected look. selectCell hands the train id to
 * the callback given at init.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CollectionCellManager : MonoBehaviour
{
    /// <summary>
    /// Per-slot tail data. obj comes from the inspector, while tailID, aniName and isLock are
    /// overwritten by updateCollectionCell for the slot at index sequence-1.
    /// </summary>
    [Serializable]
    public class TailObject {
        public GameData.TAIL_ID tailID;
        public GameObject obj;
        public string aniName;
        public bool isLock;
    }
    
    public GameObject complete;
    
    public GameObject cellSelect;
    public GameObject cellLock;

    public GameObject train;
    public List<TailObject> tailObjList = new List<TailObject>();
    
    /// <summary>
    /// Built in updateCollectionCell. For a train id X these are "train_X_left" (the animation
    /// name) and "train_X_lock1" (the locked sprite).
    /// </summary>
    private string _trainAniName;
    private string _trainLockName;

    /// <summary>
    /// Set back to false by updateCollectionCell, so the next stopAnimation registers the
    /// animations again under the current names.
    /// </summary>
    private bool _isInitSprite = false;
    
    /// <summary>
    /// Set to true only in stopAnimation, when the train is not owned. cellOn ignores locked cells,
    /// and CollectionManager checks this before selecting a cell.
    /// </summary>
    private bool _isLock = false;
    
    /// <summary>
    /// Lets cellOff skip work on a cell whose cellOn never took effect.
    /// </summary>
    private bool _isSelectedCell = false;
    
    
    private GameData.TRAIN_ID _trainID;
    private System.Action<GameData.TRAIN_ID> _onSelectCell;
    
    public GameData.TRAIN_ID trainID {
		get {
			return _trainID;
		}
	}
    
    public GameData.TrainInfo trainInfo {
		get {
			return GameData.getInstance().trainInfoDic[_trainID.ToString()];
		}
	}
    
    public bool isLock {
		get {
			return _isLock;
		}
	}
    
    public void initCollectionCell(GameData.TRAIN_ID trainID, System.Action<GameData.TRAIN_ID> onSelectCell) {
        _trainID = trainID;
        
        // Rare trains hide every tail slot and get rare backgrounds. The slots are still visited
        // by stopAnimation, so their lock state still affects the complete mark.
        if(trainInfo.special != null) {
            GetComponent<UISprite>().spriteName = "ui_collection_rare_open";
            cellSelect.GetComponent<UISprite>().spriteName = "ui_collection_rare_select";
            
            for(int i = 0 ; i < tailObjList.Count ; i++) {
                tailObjList[i].obj.SetActive(false);
            }
        }
        // selectCell invokes this callback, so initCollectionCell must run before any click
        // reaches the cell.
        _onSelectCell = onSelectCell;
        updateCollectionCell();
    }
    
    public void selectCell() {
        _onSelectCell.Invoke(_trainID);
    }
    
    public void cellOn() {
        
        Debug.Log("CELL ON = " + _trainID.ToString());
        // A locked cell gets no selection frame and no animation, and _isSelectedCell stays false.
        if(!_isLock) {
            
            _isSelectedCell = true;            
            cellSelect.SetActive(true);
            train.GetComponent<AnimationManager>().playAnimationLoop(_trainAniName, false);
            for(int i = 0 ; i < tailObjList.Count ; i++) {
                
                // Only unlocked tails animate; locked tails keep their lock sprite.
                if(tailObjList[i].isLock == false) {
                    tailObjList[i].obj.GetComponent<AnimationManager>().playAnimationLoop(tailObjList[i].aniName, false);
                }
            }
        }
    }
    
    public void cellOff() {
        
        if(_isSelectedCell) {
            stopAnimation();
            cellSelect.SetActive(false);
            _isSelectedCell = false;
        }
    }
    
    public void stopAnimation() {
        
        // One-time setup per updateCollectionCell. It registers 4-frame, 0.15 s animations, shows
        // frame 0, sizes each sprite to its image, then scales it to 0.65.
        if(_isInitSprite == false) {
            train.GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.NGUI, _trainAniName, 4, 0.15f , false);
            train.GetComponent<AnimationManager>().setFrame(_trainAniName, 0);
            for(int i = 0 ; i < tailObjList.Count ; i++) {
                tailObjList[i].obj.GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.NGUI, tailObjList[i].aniName, 4, 0.15f , false);
                tailObjList[i].obj.GetComponent<AnimationManager>().setFrame(tailObjList[i].aniName, 0);
                tailObjList[i].obj.GetComponent<UISprite>().MakePixelPerfect();
                tailObjList[i].obj.transform.localScale = new Vector3(0.65f, 0.65f, 1f);
            }
            
            train.GetComponent<UISprite>().MakePixelPerfect();
            train.transform.localScale = new Vector3(0.65f, 0.65f, 1f);
            _isInitSprite = true;
        }
        
        // Starts true and is cleared when the train is not owned or any tail slot is locked. For
        // example, an owned train with slots 1 and 2 active but slot 3 locked shows no complete
        // mark.
        bool isCompleteTrain = true;
        
        string sprName = string.Empty;
        // An owned train X shows "train_X_left1". Otherwise the cell shows the lock sprite and
        // overlay and becomes locked.
        if(GameData.getInstance().getTrainData(_trainID).isGet) {
            sprName = _trainAniName + "1";
        } else {
            sprName = _trainLockName;
            cellLock.SetActive(true);
            _isLock = true;
            isCompleteTrain = false;
        }
        
        train.GetComponent<UISprite>().spriteName = sprName;
        train.GetComponent<AnimationManager>().stopAnimation();
        
        for(int i = 0 ; i < tailObjList.Count ; i++) {
            if(tailObjList[i].isLock == false) {
                tailObjList[i].obj.GetComponent<AnimationManager>().stopAnimation();
                tailObjList[i].obj.GetComponent<AnimationManager>().setFrame(tailObjList[i].aniName, 0);
            } else {
                // For a locked tail T the sprite is "tail_T_lock1".
                string sprNameTail = "tail_" + tailObjList[i].tailID.ToString() + "_lock1";
                tailObjList[i].obj.GetComponent<UISprite>().spriteName = sprNameTail;
                isCompleteTrain = false;
            }
        }
        
        if(isCompleteTrain) {
            complete.SetActive(true);
        }
    }
    
    public void updateCollectionCell() {
        
        // Clears all visible state before recomputing it. Only stopAnimation can set the locked
        // flag again.
        _isLock = false;
        _isSelectedCell = false;
        complete.SetActive(false);
        cellLock.SetActive(false);
        cellSelect.SetActive(false);
        
        
        _trainAniName = "train_" + trainID.ToString() + "_left";
        _trainLockName = "train_" + trainID.ToString() + "_lock1";
        
        // Fills the slot of every tail belonging to this train, at index sequence-1, so sequence 1
        // goes to tailObjList[0]. Sequences must lie within 1..tailObjList.Count. Slots with no
        // matching tail keep their earlier values.
        foreach(KeyValuePair<string, GameData.TailInfo> item in GameData.getInstance().tailInfoDic) {
            if(item.Value.trainID == trainID) {
                GameData.TAIL_ID tailID = (GameData.TAIL_ID)System.Enum.Parse(typeof(GameData.TAIL_ID), item.Key);
                int index = item.Value.sequence-1;
                
                tailObjList[index].tailID = tailID;
                
                string tailAniName = "tail_" + item.Key + "_left";
                tailObjList[index].aniName = tailAniName;
                
                // A tail is unlocked only when its tail data is active.
                if(GameData.getInstance().getTailData(tailID).isActive) {
                    tailObjList[index].isLock = false;
                } else {
                    tailObjList[index].isLock = true;
                }
            }
        }
        
        // Forces stopAnimation to redo the animation setup, because aniName values may have just
        // changed.
        _isInitSprite = false;
        stopAnimation();
    }
}
