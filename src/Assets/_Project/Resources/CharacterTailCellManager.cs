/*
 * Shows one selectable tail in a list and reports a click back to its owner. initTailCell hides
 * the level texts and the highlight object, stores the tail id and the click callback, and picks
 * the icon sprite by lock state. It then sets the frame sprite through updateTailCell, which can
 * be called again later on its own. onSelectTail passes the stored id to the stored callback.
 */
using UnityEngine;

public class CharacterTailCellManager : MonoBehaviour
{
	public GameObject cell;
	public GameObject cellOn;
	public GameObject tailIcon;
	public GameObject levelText;
	public GameObject levelLabel;

    private GameData.TAIL_ID _tailID;
	private bool _isActiveCell;
	private bool _isLock;
    private System.Action<GameData.TAIL_ID> _selectTail;
    public void initTailCell(GameData.TAIL_ID tailID, bool isLock, bool isSelected, System.Action<GameData.TAIL_ID> selectedTail)
    {
        levelText.SetActive(false);
        levelLabel.SetActive(false);
        cellOn.SetActive(false);
        _selectTail = selectedTail;
        _tailID = tailID;
        _selectTail = selectedTail;
        if (isLock)
        {
          // A locked tail uses the unlocked icon's sprite name with "_off" appended to the tail
          // id's enum name.
          tailIcon.GetComponent<UISprite>().spriteName = "ui_tail_icon_" + tailID.ToString() + "_off";

        }
        else
        {
            tailIcon.GetComponent<UISprite>().spriteName = "ui_tail_icon_" + tailID.ToString();
        }
        updateTailCell(isSelected);
    }

	/// <summary>
	/// Only the frame sprite changes: selected gives the "_off" frame and unselected gives the
	/// "_lock" frame, whatever the lock state was.
	/// </summary>
	public void updateTailCell(bool isSelected)
    {
        if (isSelected)
        {
            cell.GetComponent<UISprite>().spriteName = "ui_character_info_tail_off";
        }
		else
		{
			cell.GetComponent<UISprite>().spriteName = "ui_character_info_tail_lock";
		}
    }
    public void onSelectTail()
    {
        // initTailCell must run first, because until then the callback is null and invoking it
        // throws.
        _selectTail(_tailID);
    }
}
