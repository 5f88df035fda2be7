/*
 * Runs the stage-select popup: it shows total stars, pages of 16 stage cells with page dots, and
 * commits the chosen stage to play data before switching the main menu to the game. OnEnable and
 * OnDisable keep this popup's entry in the shared GameData.popupTypeList. initStageMode works out
 * the page count and opens on the page holding the stored selection, then _updatePage fills the
 * reused cells for that page. Cells report taps to _onSelectCell, which highlights one cell and
 * remembers its level until onSelectButton saves it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class StageModeManager : MonoBehaviour 
{
	public GameObject cellPrefab;
	public GameObject pageIndexPrefab;
	public GameObject popupBg;
	public UILabel starLabel;
	
    
	private int _nowPage = 0;
	private int _maxPage = 0;
	private int _selectedStageLevel = 0;
	private readonly int CELL_COUNT_IN_PAGE = 16;

	private List<GameObject> _cellList = new List<GameObject>();
	private List<GameObject> _pageIndexList = new List<GameObject>();

	void Start () 
	{
	}
		
	
	void OnEnable()
	{
		// Adding only when absent stops repeated enables from listing this popup twice.
		if(GameData.getInstance().popupTypeList.Contains(GameData.POPUP_TYPE.STAGE_MODE_POPUP))
		{
			
		}
		else
		{
			GameData.getInstance().popupTypeList.Add(GameData.POPUP_TYPE.STAGE_MODE_POPUP);
		}
		Debug.Log("STAGE MODE POPUP ENABLE");
	}
	
	void OnDisable()
	{
		if(GameData.getInstance().popupTypeList.Contains(GameData.POPUP_TYPE.STAGE_MODE_POPUP))
		{
			GameData.getInstance().popupTypeList.Remove(GameData.POPUP_TYPE.STAGE_MODE_POPUP);
		}
		
		Debug.Log("STAGE MODE POPUP DISABLE");
	}
	
	public void initStageMode()
	{
		// 스테이지
		int len = Convert.ToInt32(GameData.MODE_STAGE_ID.STAGE_MAX);
		// Each stage can give at most three stars.
		int maxStar = Convert.ToInt32(GameData.MODE_STAGE_ID.STAGE_MAX) * 3;
		int getStar = GameData.getInstance().getStageModeStar();
		string starText = getStar.ToString() + "/" + maxStar.ToString();
		starLabel.text = starText;

		_nowPage = 0;




		_selectedStageLevel = Convert.ToInt32(GameData.getInstance().playData.selectedStageLevel);
		// Opens on the page holding the stored selection, e.g. level 20 / 16 = page 1, the second
		// page.
		_nowPage = _selectedStageLevel / CELL_COUNT_IN_PAGE;

		// Ceiling division: 40 stages give 40 / 16 + 1 = 3 pages, while 32 give exactly 2.
		if(len % CELL_COUNT_IN_PAGE == 0)
		{
			_maxPage = len / CELL_COUNT_IN_PAGE;
		}
		else
		{
			_maxPage = len / CELL_COUNT_IN_PAGE + 1;
		}
		
		// 페이지 인덱스
		if(_pageIndexList.Count == 0)
		{
			Debug.Log("STAGE MAX PAGE = " + _maxPage);
			for(int i = 0; i < _maxPage; i++)
			{
				GameObject pageIndex = Instantiate(pageIndexPrefab) as GameObject;
				pageIndex.transform.parent = transform;
				pageIndex.transform.localScale = new Vector3(4,4,1);
				// Dots sit 32 apart, centred on x = 0: with 3 pages they land at -32, 0 and 32, at
				// y -368.
				pageIndex.transform.localPosition = new Vector3(0 - (_maxPage - 1) * 0.5f * 32 + i * 32,-368,0);
				_pageIndexList.Add(pageIndex);
			}	
		}
		
		_updatePage();
	}
	
	private void _updatePage()
	{
		// 현재 페이지
		if(_cellList.Count == 0)
		{
			// The 16 cells are created once and refilled on every page change.
			for(int i = 0; i < CELL_COUNT_IN_PAGE; i++)
			{
				GameObject cell = Instantiate(cellPrefab) as GameObject;
				cell.transform.parent = transform;
				cell.transform.localScale = new Vector3(4,4,1);
				// Column is i % 4 and row is i / 4, so cell 5 sits at column 1, row 1: x = -77, y
				// = 100.
				cell.transform.localPosition = new Vector3(-230 + (i % 4) * 153,270 - (i / 4) * 170,0);
				_cellList.Add(cell);
			}
		}

		int nowIndex = _nowPage * CELL_COUNT_IN_PAGE;


		int index = 0;
		int getStageLevel = GameData.getInstance().playData.bestStage;

		for(int i = nowIndex; i < nowIndex + CELL_COUNT_IN_PAGE; i++)
		{
			int level = i + 1;
			// Each cell is shown first and then hidden past the last stage, so a partial final
			// page shows only its remaining stages.
			_cellList[index].SetActive(true);
			if(i >= Convert.ToInt32(GameData.MODE_STAGE_ID.STAGE_MAX))
			{
				_cellList[index].SetActive(false);
			}
			else 
			{
				int getStar = GameData.getInstance().stageModeLevelDic[(GameData.MODE_STAGE_ID)i];
				bool isLock = false;
				// Stage 0 is always open; others lock when their index passes bestStage, e.g.
				// bestStage 3 leaves indices 0 to 3 open.
				if( i != 0 && i > getStageLevel)
				{
					isLock = true;
				}
				_cellList[index].GetComponent<StageModeCellManager>().initStageModeCell(level, i, _onSelectCell, isLock, getStar);
				// Compares with the stored play-data selection, not _selectedStageLevel, so
				// showing that page again overwrites an unsaved pick made elsewhere.
				if(i == Convert.ToInt32(GameData.getInstance().playData.selectedStageLevel))
				{
					_onSelectCell(i);
				}
			}
			index ++;
		}
		
		// 페이지 인덱스
		for(int i = 0; i < _pageIndexList.Count; i++)
		{
			if(i == _nowPage)
			{
				_pageIndexList[i].GetComponent<UISprite>().spriteName = "ui_mode_stage_page_on";
			}
			else
			{
				_pageIndexList[i].GetComponent<UISprite>().spriteName = "ui_mode_stage_page_off";
			}
		}
			
	}

	private void _onSelectCell(int index)
	{
		for(int i = 0; i < _cellList.Count; i++)
		{
			// Matches on the index each cell's StageModeCellManager holds, and deselects all other
			// cells.
			if(index == _cellList[i].GetComponent<StageModeCellManager>().index)
			{
				_cellList[i].GetComponent<StageModeCellManager>().selectCell(true);
			}
			else 
			{
				_cellList[i].GetComponent<StageModeCellManager>().selectCell(false);
			}
		}





		// Kept only locally; play data changes in onSelectButton.
		_selectedStageLevel = index;
	}

	public void onSelectLeftButton()
	{
		// Going left from the first page wraps to the last.
		if(_nowPage > 0)
		{
			_nowPage --;
		}
		else
		{
			_nowPage = _maxPage - 1;
		}
		_updatePage();
	}
	
	public void onSelectRightButton()
	{
		// Going right from the last page wraps to the first.
		if(_nowPage < _maxPage - 1)
		{
			_nowPage ++;
		}
		else
		{
			_nowPage = 0;
		}
		_updatePage();
	}

	public void onSelectButton()
	{		 
		// Closing first runs OnDisable, which drops the popup entry before the selection is saved
		// and the game menu opens.
		onClose ();
		GameData.getInstance().playData.selectedStageLevel = (GameData.MODE_STAGE_ID)_selectedStageLevel;
		GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().activeMenu(GameData.MENU_TYPE.GAME);      
	}

	public void onClose()
	{
		gameObject.SetActive(false);
	}
}
