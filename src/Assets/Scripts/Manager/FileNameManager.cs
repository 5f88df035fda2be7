/*
 * Builds sprite names for rail pieces, trap link pieces and dash booster effects from a direction
 * enum. Rail and trap names begin with GameData's selected map, so the same direction gives
 * different sprites on each map. Dash names do not depend on the map. Straight rails pick one of
 * three variants at random on each call, so repeated calls for the same direction can return
 * different names.
 */
using UnityEngine;

public class FileNameManager
{
    public FileNameManager() { }
    static FileNameManager _fileNameManager = null;

    public static FileNameManager getInstance()
    {
        if (_fileNameManager == null)
            _fileNameManager = new FileNameManager();

        return _fileNameManager;
    }

    /// <summary>
    /// The result has the form "rail_" plus the map enum name plus a direction suffix. A direction
    /// with no case here gets only the map prefix.
    /// </summary>
    public string getRailWayFileName(GameData.RAIL_WAY railWay)
    {

        string spriteName = "rail_" + GameData.getInstance().selectedMap.ToString();

        switch (railWay)
        {
            case GameData.RAIL_WAY.LEFT:
                // Random.Range with int bounds excludes the maximum, so the variant is 1, 2 or 3.
                // LEFT and RIGHT share the "_r" set.
                spriteName += "_r" + Random.Range(1, 4);
                break;
            case GameData.RAIL_WAY.RIGHT:
                spriteName += "_r" + Random.Range(1, 4);
                break;
            case GameData.RAIL_WAY.UP:
                // UP uses the same three-variant pick with "_u". Corner pieces below have a single
                // sprite each.
                spriteName += "_u" + Random.Range(1, 4);
                break;
            case GameData.RAIL_WAY.LEFT_UP:
                spriteName += "_lu";
                break;
            case GameData.RAIL_WAY.RIGHT_UP:
                spriteName += "_ru";
                break;
            case GameData.RAIL_WAY.UP_LEFT:
                spriteName += "_ul";
                break;
            case GameData.RAIL_WAY.UP_RIGHT:
                spriteName += "_ur";
                break;
        }
        return spriteName;
    }

    /// <summary>
    /// Same map prefix with "_link_" suffixes. An unlisted trap direction returns the prefix alone.
    /// </summary>
    public string getTrapBlockSpriteName(GameData.TRAP_WAY trapWay)
    {
        string trapName = "rail_" + GameData.getInstance().selectedMap.ToString();

        switch (trapWay)
        {
            case GameData.TRAP_WAY.LEFT_UP:
                trapName += "_link_lu";
                break;
            case GameData.TRAP_WAY.RIGHT_UP:
                trapName += "_link_ru";
                break;
            case GameData.TRAP_WAY.UP_LEFT:
                trapName += "_link_ul";
                break;
            case GameData.TRAP_WAY.UP_RIGHT:
                trapName += "_link_ur";
                break;
            case GameData.TRAP_WAY.LEFT_RIGHT:
                trapName += "_link_lr";
                break;
        }
        return trapName;
    }

    /// <summary>
    /// A dashType other than POWER uses index 1. For example, POWER with UP gives
    /// "effect_booster2_u1" and any other type with LEFT gives "effect_booster1_r1". A direction
    /// with no case keeps string.Empty.
    /// </summary>
    public string getDashBlockName(GameData.RAIL_WAY railWay, GameData.DASH_TYPE dashType)
    {
        string dashBlockName = string.Empty;
        int dashIndex = 1;
        if (dashType == GameData.DASH_TYPE.POWER)
            dashIndex = 2;

        string effectBoosterName = "effect_booster";

        switch (railWay)
        {
            case GameData.RAIL_WAY.LEFT:
                dashBlockName = effectBoosterName + dashIndex.ToString() + "_r1";
                break;
            case GameData.RAIL_WAY.RIGHT:
                dashBlockName = effectBoosterName + dashIndex.ToString() + "_r1";
                break;
            case GameData.RAIL_WAY.UP:
                dashBlockName = effectBoosterName + dashIndex.ToString() + "_u1";
                break;
            case GameData.RAIL_WAY.LEFT_UP:
                dashBlockName = effectBoosterName + dashIndex.ToString() + "_lu";
                break;
            case GameData.RAIL_WAY.UP_LEFT:
                dashBlockName = effectBoosterName + dashIndex.ToString() + "_ul";
                break;
            case GameData.RAIL_WAY.UP_RIGHT:
                dashBlockName = effectBoosterName + dashIndex.ToString() + "_ur";
                break;
            case GameData.RAIL_WAY.RIGHT_UP:
                dashBlockName = effectBoosterName + dashIndex.ToString() + "_ru";
                break;
        }
        return dashBlockName;
    }
}
