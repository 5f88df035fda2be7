/*
 * Fills a fixed grid of background tiles with randomly chosen sprite names for a map. The first
 * call builds the tile objects; later calls only re-pick each tile's sprite, so the grid is reused
 * across maps and on/off states.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainTileManager : MonoBehaviour {

	public GameObject tilePrefab;

	private List<GameObject> _tileList = new List<GameObject>();

	public void initTile(GameData.MAP_ID mapID, bool isOff) {
		GameData.MapInfo mapInfo = GameData.getInstance ().mapInfoDic [mapID.ToString ()];
		int maxRailCell = mapInfo.cellMax;
		// The first call creates 8 × 12 = 96 tiles spaced 120 apart, with x from -400 to 440 and y
		// from 600 down to -720. Later calls keep that layout.
		if (_tileList.Count == 0) {
			for (int x=0; x<8; x++) {
				for (int y=0; y<12; y++) {
					GameObject tile = (GameObject)Instantiate (tilePrefab);
					tile.transform.parent = transform;
					tile.transform.localScale = new Vector3 (400, 400, 1);
					tile.GetComponent<tk2dSprite> ().SetSprite (_getRandomTileName (mapID, maxRailCell, isOff));
					tile.transform.localPosition = new Vector3 (-400 + (x * 120), 600 - (y * 120), 0);
					tile.GetComponent<tk2dSprite> ().SortingOrder = -3;
					_tileList.Add (tile);
				}
			}
		} else {
			for (int i=0; i<_tileList.Count; i++) {
				_tileList [i].GetComponent<tk2dSprite> ().SetSprite (_getRandomTileName (mapID, maxRailCell, isOff));
			}
		}


	}

	private string _getRandomTileName(GameData.MAP_ID mapID, int maxRailCell, bool isOff = false) {

		int ranNum = 1;
		// Random.Range with ints excludes the maximum, so rad100 is 0–99. Values 0–5 (6%) pick 3
		// to cellMax inclusive, 95–99 (5%) pick 2, 90–94 (5%) pick 3, and the rest (84%) pick 1.
		int rad100 = Random.Range (0, 100);
		if (rad100 <= 5) {
			ranNum = Random.Range (3, maxRailCell + 1);
		} else if (rad100 >= 95) {
			ranNum = 2;
		} else if (rad100 >= 90) {
			ranNum = 3;
		} else {
			ranNum = 1;
		}

		// For example, number 2 with isOff gives "tile_" + the map ID name + "2_off".
		string tileName = "tile_" + mapID.ToString () + ranNum.ToString ();
		if (isOff) {
			tileName += "_off";
		}
		return tileName;
	}
}
