/*
 * Shows one button in the stage-select grid. initStageModeCell draws it either locked or unlocked,
 * with its level number and any earned star sprite. onSelectButton passes the cell's index to the
 * owner's callback unless the cell is locked.
 */
using UnityEngine;
using System;

public class StageModeCellManager : MonoBehaviour 
{
	public GameObject cell;
	public GameObject cellSelect;
	public UILabel cellLabel;
	public UISprite cellStar;

	private Action<int> _onSelectCell;
	private int _index;
	private bool _isLock = false;
	
	public int index
	{
		get
		{
			return _index;
		}
	}
	
	public void initStageModeCell(int level, int index, Action<int> onSelectCell, bool isLock, int getStar)
	{
		cellStar.enabled = false;
		cellLabel.enabled = false;
		_index = index;
		_onSelectCell = onSelectCell;
		cell.GetComponent<UISprite>().spriteName = "ui_mode_stage_button_idle";
		_isLock = isLock;
		if(isLock)
		{
			cell.GetComponent<UISprite>().spriteName = "ui_mode_stage_button_lock";
		}
		else
		{
			// The star count becomes a sprite suffix, so getStar 2 gives ui_mode_stage_star2. Zero
			// stars keeps the idle sprite.
			if(getStar > 0)
			{
				cell.GetComponent<UISprite>().spriteName = "ui_mode_stage_button_on";
				cellStar.enabled = true;
				cellStar.spriteName = "ui_mode_stage_star" + getStar.ToString();
			}

			cellLabel.enabled = true;
			cellLabel.text = level.ToString();
		}
		cellSelect.SetActive(false);
	}

	public void onSelectButton()
	{
		if(_isLock)
		{
			return;
		}
		_onSelectCell(_index);
	}

	public void selectCell(bool isSelect)
	{
		cellSelect.SetActive(isSelect);
	}
}
