/*
 * Runs the collection popup. The first initCollection builds one CollectionCellManager cell for
 * each train that is owned or flagged active, then fills the train and tail count labels and opens
 * the normal tab. Tabs filter cells by trainInfo.special: cells without it go on the normal tab
 * and cells with it on the rare tab. Every cell reports clicks through onSelectCell. An unlocked
 * cell is then turned on and all other cells turned off, and onSelectButton closes the popup and
 * passes that train to the character select screen. OnEnable and OnDisable keep COLLECTION in
 * GameData.popupTypeList while the object is active.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CollectionManager : MonoBehaviour
{
    public enum COLLECTION_TAP {
        NORMAL, RARE
    }

    public GameObject cellPrefab;
    public GameObject scrollBar;
    public GameObject scrollView;
    public GameObject grid;
    public GameObject cellPanel;
    public UILabel trainLabel;
    public UILabel tailLabel;
    public GameObject normalTap;
    public GameObject rareTap;
    
    /// <summary>
    /// Stays null until an unlocked cell is selected, and initCollection clears it. Switching tabs
    /// does not clear it.
    /// </summary>
    public GameData.TRAIN_ID? _selectTrainID;
    
    /// <summary>
    /// Lets onSelectNormalButton and onSelectRareButton skip a rebuild when the requested tab is
    /// already shown.
    /// </summary>
    private COLLECTION_TAP _collectionTap;
    
    /// <summary>
    /// Filled only while empty, so the set of cells is fixed after the first initCollection; later
    /// calls only refresh them.
    /// </summary>
    private List<GameObject> _cellList = new List<GameObject>();
    /// <summary>
    /// Row height, used both for placing cells and for sizing the panel collider.
    /// </summary>
    private readonly float COLLECTION_CELL_SIZE = 155f;

    private void OnEnable() {
        // The Contains check keeps a single COLLECTION entry even if the object is enabled again.
        if(!GameData.getInstance().popupTypeList.Contains(GameData.POPUP_TYPE.COLLECTION)) {
            GameData.getInstance().popupTypeList.Add(GameData.POPUP_TYPE.COLLECTION);
        }
    }

    private void OnDisable() {
        if(GameData.getInstance().popupTypeList.Contains(GameData.POPUP_TYPE.COLLECTION)) {
            GameData.getInstance().popupTypeList.Remove(GameData.POPUP_TYPE.COLLECTION);
        }
    }

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        // Maps the progress value 0..1 linearly onto y from 240 down to -350, a span of 590. For
        // example, 0.5 gives 240 - 295 = -55, and x stays at 284.
        float scrollMinPos = 240f;
        float scrollMaxPos = -350f;
        float scrollSize = scrollMinPos - scrollMaxPos;
        
        float scrollPullValue = scrollBar.GetComponent<UIProgressBar>().value;
        
        scrollBar.transform.localPosition = new Vector3(284f, scrollMinPos - scrollSize*scrollPullValue, 0f);
	}
    
    /// <summary>
    /// Turns on the matching cell and turns off every other one. _selectTrainID changes only when a
    /// cell with that id exists.
    /// </summary>
    private void _selectTrainCell(GameData.TRAIN_ID trainID) {
        for(int i = 0 ; i < _cellList.Count ; i++) {
            if(_cellList[i].GetComponent<CollectionCellManager>().trainID == trainID) {
                _selectTrainID = trainID;
                _cellList[i].GetComponent<CollectionCellManager>().cellOn();
            } else {
                _cellList[i].GetComponent<CollectionCellManager>().cellOff();
            }
        }
    }
    
    /// <summary>
    /// Linear search by train id. Returns null when no cell has that id.
    /// </summary>
    private GameObject _getTrainCell(GameData.TRAIN_ID trainID) {
        
        for(int i = 0 ; i < _cellList.Count ; i++) {
            if(_cellList[i].GetComponent<CollectionCellManager>().trainID == trainID) {
                return _cellList[i];
            }
        }
        return null;
    }
    
    /// <summary>
    /// Passed to every cell as its click callback. Locked (unowned) cells are ignored, so the
    /// previous selection stays.
    /// </summary>
    public void onSelectCell(GameData.TRAIN_ID trainID) {
        GameObject trainCell = _getTrainCell(trainID);
        if(!trainCell.GetComponent<CollectionCellManager>().isLock) {
            _selectTrainCell(trainID);
        }
    }
    
    public void initCollection() {
        _selectTrainID = null;
        
        // Labels read "owned/max", for example 3 of 10 gives "3/10".
        int getTrainCount = GameData.getInstance().getTrainAmount();
        int maxTrainCount = GameData.getInstance().getTrainMaxAmount();
        
        int getTailCount = GameData.getInstance().getTailAmount();
        int maxTailCount = GameData.getInstance().getTailMaxAmount();
        
        string trainString = getTrainCount.ToString() + "/" + maxTrainCount.ToString();
        string tailString = getTailCount.ToString() + "/" + maxTailCount.ToString();
        
        // Hides the rare tab button on every init, so opening always leaves only the normal tab
        // button visible.
        rareTap.SetActive(false);
        trainLabel.text = trainString;
        tailLabel.text = tailString;
        
        float cellPanelSize = COLLECTION_CELL_SIZE;
        // Cells are created under cellPanel at scale 4, with y equal to 250 minus a running total
        // that starts at one row. The first cell lands at 250 - 155 = 95 and the second at 250 -
        // 310 = -60.
        if(_cellList.Count == 0) {
            foreach(KeyValuePair<string, GameData.TrainInfo> item in GameData.getInstance().trainInfoDic) {

                GameData.TRAIN_ID trainID = (GameData.TRAIN_ID)System.Enum.Parse(typeof(GameData.TRAIN_ID), item.Key);
                if(GameData.getInstance().getTrainData(trainID).isGet || item.Value.isActive) {

                    GameObject cell = Instantiate(cellPrefab) as GameObject;
                    cell.transform.parent = cellPanel.transform;
                    cell.transform.localScale = new Vector3(4f, 4f, 1f);
                    cell.transform.localPosition = new Vector3(-15f, 250f-cellPanelSize, 0f);

                    cell.GetComponent<CollectionCellManager>().initCollectionCell(trainID, onSelectCell);

                    cellPanelSize += COLLECTION_CELL_SIZE;

                    _cellList.Add(cell);
                }
            }   
        }
        
        // Always opens on the normal tab, which also resets and refreshes the shown cells.
        _activeCollection(COLLECTION_TAP.NORMAL);
    }
    
    /// <summary>
    /// Closing first deactivates the popup (running OnDisable). The selection is forwarded only if
    /// one was made; the cast unwraps the nullable id.
    /// </summary>
    public void onSelectButton() {
        onClose();
        if(_selectTrainID != null) {
            GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().characterSelectUI.GetComponent<CharacterSelectManager>().selectTrain((GameData.TRAIN_ID)_selectTrainID);
        }
    }
    
    private void _activeCollection(COLLECTION_TAP collectionTap) {
        
        // Starts at one row and grows by one row per shown cell, so 3 shown cells give 620.
        float cellPanelSize = COLLECTION_CELL_SIZE;
        _collectionTap = collectionTap;
        
        if(collectionTap == COLLECTION_TAP.NORMAL) {
            normalTap.GetComponent<UISprite>().spriteName = "ui_collection_button_normal";
            rareTap.GetComponent<UISprite>().spriteName = "ui_collection_button_rare_off";
            
            for(int i = 0 ; i < _cellList.Count ; i++) {
                // Each shown cell is turned off and refreshed, so no selection frame survives a
                // tab switch.
                if(_cellList[i].GetComponent<CollectionCellManager>().trainInfo.special == null) {
                    _cellList[i].SetActive(true);
                    _cellList[i].GetComponent<CollectionCellManager>().cellOff();
                    _cellList[i].GetComponent<CollectionCellManager>().updateCollectionCell();
                    cellPanelSize += COLLECTION_CELL_SIZE;
                } else {
                    _cellList[i].SetActive(false);
                }
            }
        } else {
            normalTap.GetComponent<UISprite>().spriteName = "ui_collection_button_normal_off";
            rareTap.GetComponent<UISprite>().spriteName = "ui_collection_button_rare";
            
            for(int i = 0 ; i < _cellList.Count ; i++) {
                if(_cellList[i].GetComponent<CollectionCellManager>().trainInfo.special != null) {
                    _cellList[i].SetActive(true);
                    _cellList[i].GetComponent<CollectionCellManager>().cellOff();
                    _cellList[i].GetComponent<CollectionCellManager>().updateCollectionCell();
                    cellPanelSize += COLLECTION_CELL_SIZE;
                } else {
                    _cellList[i].SetActive(false);
                }
            }
        }
   
        // Resets the scroll view, then lets the grid lay out the active cells.
        scrollView.GetComponent<UIScrollView>().ResetPosition();

        grid.GetComponent<UIGrid>().Reposition();
        // The collider is 600 wide and cellPanelSize tall. Its centre is -(size/2) + 155, so its
        // top edge always sits at y = 155. For example, size 620 gives centre -155 and top -155 +
        // 310 = 155.
        cellPanel.GetComponent<BoxCollider>().size = new Vector3(600f, cellPanelSize, 0);
        cellPanel.GetComponent<BoxCollider>().center = new Vector3(0f, -(cellPanelSize/2f)+COLLECTION_CELL_SIZE, 0f);
        
    }
    
    public void onSelectNormalButton() {
        if(_collectionTap == COLLECTION_TAP.NORMAL) {
            return;
        }
        _activeCollection(COLLECTION_TAP.NORMAL);
    }

    public void onSelectRareButton() {
        if(_collectionTap == COLLECTION_TAP.RARE) {
            return;
        }
        _activeCollection(COLLECTION_TAP.RARE);
    }
    
    /// <summary>
    /// Deactivating triggers OnDisable, which removes COLLECTION from popupTypeList.
    /// </summary>
    public void onClose() {
        gameObject.SetActive(false);
    }
}
