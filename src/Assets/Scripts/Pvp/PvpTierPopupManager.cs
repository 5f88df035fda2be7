/*
 * Shows the player's PvP tier popup: the current tier icon, progress toward the next tier, and a
 * scrolling list of all tier icons. GPGSManager maps the win count from GameData's play data to a
 * tier and gives each tier's win threshold. While the popup is enabled, PVP_TIER stays in
 * GameData's popup list. initPvpTierPopup must run before onClose, because it stores the callback
 * that onClose invokes before destroying the popup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PvpTierPopupManager : MonoBehaviour {

    public GameObject cellPrefab;

    public GameObject cellPanel;

    public GameObject grid;

    public GameObject scrollView;

    public GameObject scrollBar;

    public GameObject nowTierIcon;
    public GameObject nextTierIcon;
    public UISprite nowTierGauge;
    public UILabel nowTierLabel;

    private Action _closePvpTierPopup;
    readonly float PVP_TIER_CELL_SIZE = 125f;
    List<GameObject> _cellList = new List<GameObject>();

    // Use this for initialization
    void Start () {
        
    }

    void Update()
    {
        // Each frame, the scroll bar's y position follows the progress bar value along a 372-unit
        // track. Value 0 puts it at y 52, value 1 at y -320, and 0.5 at 52 - 372 * 0.5 = -134.
        float barWidthMax = 52f;
        float barWidthMin = -320f;
        float barWidth = barWidthMax - barWidthMin;

        float percentage = scrollBar.GetComponent<UIProgressBar>().value;
        scrollBar.transform.localPosition = new Vector3(255f, barWidthMax - (barWidth * percentage), 0);
    }

    void OnEnable()
    {
        if (!GameData.getInstance().popupTypeList.Contains(GameData.POPUP_TYPE.PVP_TIER))
        {
            GameData.getInstance().popupTypeList.Add(GameData.POPUP_TYPE.PVP_TIER);
        }
    }

    void OnDisable()
    {
        if (GameData.getInstance().popupTypeList.Contains(GameData.POPUP_TYPE.PVP_TIER))
        {
            GameData.getInstance().popupTypeList.Remove(GameData.POPUP_TYPE.PVP_TIER);
        }
    }

    public void initPvpTierPopup(Action closePvpTierPopup)
    {
        int nowTier = GPGSManager.getInstance().getPvpTierLevel(GameData.getInstance().playData.pvpWinCount);
        _closePvpTierPopup = closePvpTierPopup;
        // Tier 15 or above has no next tier, so the gauge is shown full and both the next icon and
        // the count label are hidden.
        if (nowTier >= 15)
        {
            nowTierIcon.GetComponent<UISprite>().spriteName = "ui_pvp_level" + nowTier;
            nowTierGauge.fillAmount = 1;
            nextTierIcon.SetActive(false);
            nowTierLabel.enabled = false;
        } else
        {
            int nextTier = (nowTier + 1);

            nowTierIcon.GetComponent<UISprite>().spriteName = "ui_pvp_level" + nowTier;
            nextTierIcon.GetComponent<UISprite>().spriteName = "ui_pvp_level" + nextTier;

            int nowTierExp = GameData.getInstance().playData.pvpWinCount;
            // The label and gauge compare total wins with the next tier's threshold. For example,
            // 12 wins against a threshold of 20 shows "12/20" and a fill of 0.6.
            int nextTierMaxExp = GPGSManager.getInstance().getPvpTierMaxExp(nextTier);

            string nowTierExpString = nowTierExp.ToString() + "/" + nextTierMaxExp.ToString();

            nowTierLabel.text = nowTierExpString;

            nowTierGauge.fillAmount = (float)(nowTierExp) / (float)(nextTierMaxExp);
        }

        // 총 15개의 티어가 존재한다
        
        float cellPosY = 0;
        // The cells are built only once per instance, so later calls reuse them. Five rows of
        // three icons cover the 15 tiers, and each row sits 125 units below the one before it.
        if (_cellList.Count == 0)
        {
            for (int i = 0; i < 5; i++)
            {
                GameObject pvpTierCell = Instantiate(cellPrefab);
                pvpTierCell.transform.parent = cellPanel.transform;
                pvpTierCell.transform.localScale = new Vector3(4f, 4f, 1);
                pvpTierCell.transform.localPosition = new Vector3(-25f, 0 - cellPosY, 0);

                pvpTierCell.GetComponent<PvpTierCellManager>().initPvpTierCell(i);

                cellPosY += PVP_TIER_CELL_SIZE;

                _cellList.Add(pvpTierCell);
            }
        }

        scrollView.GetComponent<UIScrollView>().ResetPosition();
        grid.GetComponent<UIGrid>().Reposition();
    }

    public void onClose()
    {
        _closePvpTierPopup();
        Destroy(gameObject);
    }
}
