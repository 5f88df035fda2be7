/*
 * Fills one row of three tier icons with consecutive level sprites. Index 0 shows levels 1 to 3,
 * and index 2 shows levels 7, 8 and 9.
 */
using UnityEngine;

public class PvpTierCellManager : MonoBehaviour {

    public UISprite icon1;
    public UISprite icon2;
    public UISprite icon3;

    public void initPvpTierCell(int index)
    {
        int iconIndex1 = (index * 3) + 1;
        int iconIndex2 = (index * 3) + 2;
        int iconIndex3 = (index * 3) + 3;


        icon1.spriteName = "ui_pvp_level" + iconIndex1;
        icon2.spriteName = "ui_pvp_level" + iconIndex2;
        icon3.spriteName = "ui_pvp_level" + iconIndex3;
    }
}
