/*
 * Shows one symbol on the map rail: it holds a map id and the rail offset that centres it, and
 * chooses its sprites from ownership. initMapSymbol stores these values, can hide the incoming
 * rail, then calls updateMapSymbol. MapSelectManager later calls updateMapSymbol again to refresh
 * and reads mapID and positionX. updateMapSymbol always hides the highlight, which activeSymbol
 * can turn back on.
 */
using UnityEngine;

public class MapSymbolManager : MonoBehaviour
{
    public GameObject symbol;
    public GameObject symbolOn;
    public GameObject rail;
    public GameObject icon;
    
    private GameData.MAP_ID _mapID;
    private float _positionX;

	public GameData.MAP_ID mapID {
		get {
			return _mapID;
		}
	}

	// position
    public float positionX {
		get {
			return _positionX;
		}
	}

    // Use this for initialization
	void Start () {
	}
    
    public void initMapSymbol(GameData.MAP_ID mapID, float positionX, bool addRail = true) {
        
        // The rail is only ever hidden here and never shown again.
        if(!addRail) {
            rail.SetActive(false);
        }
        
        _mapID = mapID;
        _positionX = positionX;
        
        updateMapSymbol();
    }
    
    public void updateMapSymbol() {
        
        string ingName = string.Empty;
        // Highlight sprite "ui_background_map_<id>_on", built even for the MAP_ID.max placeholder.
        string onSprName = "ui_background_map_" + mapID.ToString() + "_on";
        string iconSprName = string.Empty;
        
        
        
        // The MAP_ID.max placeholder shows the coming-soon sprite and no icon.
        if(_mapID == GameData.MAP_ID.max) {
            ingName = "ui_background_map_coming";
        } else {
            GameData.MapData mapData = GameData.getInstance().getMapData(_mapID);
            GameData.MapInfo mapInfo = GameData.getInstance().mapInfoDic[_mapID.ToString()];
            
            // An owned map gets its full sprite and icon. An unowned map gets its "_off" sprite,
            // plus its "_off" icon if its sequence is below getNextMapSequence() or the lock icon
            // otherwise. For example, with next sequence 3, sequence 2 gets the "_off" icon and
            // sequence 4 the lock icon.
            if(mapData.isGet) {
                ingName = "ui_background_map_" + mapID.ToString();
                iconSprName = "ui_background_map_icon_" + mapID.ToString();
            } else {
                ingName = "ui_background_map_" + mapID.ToString() + "_off";
                if(mapInfo.sequence < GameData.getInstance().getNextMapSequence()) {
                    iconSprName = "ui_background_map_icon_" + mapID.ToString() + "_off";
                } else {
                    iconSprName = "ui_background_icon_lock";   
                }
            }
        }
        
        
        symbolOn.SetActive(false);
        
        symbol.GetComponent<UISprite>().spriteName = ingName;
        
        // Only the placeholder leaves the icon name empty, which hides the icon.
        if(iconSprName != string.Empty) {
            icon.SetActive(true);
            icon.GetComponent<UISprite>().spriteName = iconSprName;
        } else {
            icon.SetActive(false);   
        }
        
        symbolOn.GetComponent<UISprite>().spriteName = onSprName;
    }
    
    public void activeSymbol(bool isActive) {
        if(isActive) {
            symbolOn.SetActive(true);
        } else {
            symbolOn.SetActive(false);   
        }
    }
}
