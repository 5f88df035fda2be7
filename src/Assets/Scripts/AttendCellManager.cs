/*
 * Sets up one day cell of an attendance reward grid. It first hides all of the cell's child
 * elements, then writes the day number. For gold, gem and dash-ticket rewards it shows a matching
 * icon and the count. MAP and TRAIN rewards leave the icon and label hidden. Days that are checked
 * show the check mark and the off state.
 */
using UnityEngine;

public class AttendCellManager : MonoBehaviour {
    public UILabel dateLabel;
    public UILabel rewardLabel;

    public GameObject rewardIcon;

    public GameObject on;
    public GameObject off;

    public GameObject check;

    public void updateAttendCell(AttendPopupManager.AttendRewardType type, int index, bool isChecked, int count = 0)
    {
        // Everything is hidden first so that a reused cell keeps nothing from its previous reward
        // type or check state.
        rewardIcon.SetActive(false);
        rewardLabel.enabled = false;
        check.SetActive(false);
        on.SetActive(false);
        off.SetActive(false);

        // The index is zero-based, so index 0 shows "1".
        dateLabel.text = (index + 1) + "";

        if (type == AttendPopupManager.AttendRewardType.GOLD)
        {
            rewardIcon.SetActive(true);
            rewardIcon.GetComponent<UISprite>().spriteName = "ui_gameover_video_coin";
            rewardLabel.enabled = true;
            // The count defaults to 0, so a caller that omits it gets "0" on gold, gem and dash
            // cells.
            rewardLabel.text = count.ToString();
        }
        else if (type == AttendPopupManager.AttendRewardType.GEM)
        {
            rewardIcon.SetActive(true);
            rewardIcon.GetComponent<UISprite>().spriteName = "ui_gameover_video_gem";
            rewardLabel.enabled = true;
            rewardLabel.text = count.ToString();
        }
        else if (type == AttendPopupManager.AttendRewardType.DASH_TICKET)
        {
            rewardIcon.SetActive(true);
            rewardIcon.GetComponent<UISprite>().spriteName = "ui_gameover_video_dash";
            rewardLabel.enabled = true;
            rewardLabel.text = count.ToString();
        }
        else if (type == AttendPopupManager.AttendRewardType.MAP)
        {
            // 혹시 모르니
        }
        else if (type == AttendPopupManager.AttendRewardType.TRAIN)
        {
            // 혹시 모르니
        }

        // A checked day turns on both check and off; nothing in this method ever turns on the "on"
        // object.
        if (isChecked)
        {
            check.SetActive(true);
            off.SetActive(true);
        }
    }
}
