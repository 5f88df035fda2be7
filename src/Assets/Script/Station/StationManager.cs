/*
 * Sets up the station scenery for the selected map and later plays the station's start effect.
 * updateStationAnimation chooses the station sprite, the idle effect clip and one or two character
 * clips from the map ID, then places them at fixed local positions for each map. The bonus map is
 * left untouched. startStationAnimation plays the map's start clip on the effect object and hides
 * that object when the clip ends. The seabed map has no station effect, so both methods skip the
 * effect for it.
 */
using UnityEngine;

public class StationManager : MonoBehaviour 
{
	public GameObject station;
	public GameObject character1;
	public GameObject character2;
	public GameObject stationEffect;

	///<summary>
	/// 역 애니메이션을 설정한다.
	/// </summary>
	public void updateStationAnimation()
	{
		// The map is read from GameData at call time, so this has to be called after the selected
		// map is stored there.
		GameData.MAP_ID mapID = GameData.getInstance().selectedMap;

		//보너스 맵이 아닐 시
		if( mapID != GameData.MAP_ID.bonus )
		{
			// Clip names come from the enum name. The grassland map gives station_grassland_idle
			// and station_grassland, and the character clips below follow the same pattern.
			string stationEffectFileName = "station_" + mapID.ToString() + "_idle";
			string stationStationFileName = "station_" + mapID.ToString();
			
			// Both characters are shown by default, and maps with one character hide character2 in
			// their branch below.
			character1.SetActive( true );
			character2.SetActive( true );
			
			// Seabed is skipped here and its effect is hidden in the seabed branch.
			if( mapID != GameData.MAP_ID.seabed)
			{
				stationEffect.SetActive( true );
				stationEffect.GetComponent<tk2dSpriteAnimator>().Play( stationEffectFileName );
			}
			
			// The station base sprite is set for every non-bonus map, including seabed.
			station.GetComponent<tk2dSprite>().SetSprite ( stationStationFileName );
			
			if(GameData.MAP_ID.grassland == mapID )
			{
				character2.SetActive( false );
				character1.GetComponent<tk2dSpriteAnimator>().Play("station_grassland_character");

				// These are local offsets, set separately for each map, together with the effect
				// position.
				character1.transform.localPosition = new Vector3(1.5f,-3.0f,0.0f);
				stationEffect.transform.localPosition = new Vector3(1.5f,0.8f,0.0f);
			}
			else if (GameData.MAP_ID.lake == mapID )
			{
				character1.GetComponent<tk2dSpriteAnimator>().Play("station_lake_character1");
				character2.GetComponent<tk2dSpriteAnimator>().Play("station_lake_character2");

				character1.transform.localPosition = new Vector3(2.0f,-4.9f,0.0f);
				character2.transform.localPosition = new Vector3(1.5f,-2.5f,0.0f);
				stationEffect.transform.localPosition = new Vector3(2.7f,-0.2f,0.0f);
			}
			else if (GameData.MAP_ID.desert == mapID )
			{
				character2.SetActive(false);
				character1.GetComponent<tk2dSpriteAnimator>().Play("station_desert_character");

				character1.transform.localPosition = new Vector3(1.6f,-2.8f,0.0f);
				stationEffect.transform.localPosition = new Vector3(2.4f,0.5f,0.0f);
			}
			else if (GameData.MAP_ID.cemetery == mapID )
			{
				character1.GetComponent<tk2dSpriteAnimator>().Play("station_cemetery_character1");
				character2.GetComponent<tk2dSpriteAnimator>().Play("station_cemetery_character2");

				character1.transform.localPosition = new Vector3(1.5f,-2.4f,0.0f);
				character2.transform.localPosition = new Vector3(2.8f,-4.2f,0.0f);
				stationEffect.transform.localPosition = new Vector3(1.6f,0.2f,0.0f);
			}
			else if (GameData.MAP_ID.snack == mapID )
			{
				character2.SetActive(false);
				character1.GetComponent<tk2dSpriteAnimator>().Play("station_snack_character");

				character1.transform.localPosition = new Vector3(1.4f,-3.0f,0.0f);
				stationEffect.transform.localPosition = new Vector3(1.25f,0.8f,0.0f);
			}
			else if (GameData.MAP_ID.snow == mapID )
			{
				character2.SetActive(false);
				character1.GetComponent<tk2dSpriteAnimator>().Play("station_snow_character");

				character1.transform.localPosition = new Vector3(1.5f,-3.0f,0.0f);
				stationEffect.transform.localPosition = new Vector3(2.2f,0.0f,0.0f);
			}
			else if (GameData.MAP_ID.space == mapID )
			{
				character1.GetComponent<tk2dSpriteAnimator>().Play("station_space_character1");
				character2.GetComponent<tk2dSpriteAnimator>().Play("station_space_character2");

				character1.transform.localPosition = new Vector3(1.65f,-1.35f,0.0f);
				character2.transform.localPosition = new Vector3(2.3f,-4.1f,0.0f);
				stationEffect.transform.localPosition = new Vector3(1.5f,0.25f,0.0f);
			}
			else if (GameData.MAP_ID.swamp == mapID )
			{
				character2.SetActive(false);
				character1.GetComponent<tk2dSpriteAnimator>().Play("station_swamp_character");

				character1.transform.localPosition = new Vector3(1.5f,-2.0f,0.0f);
				stationEffect.transform.localPosition = new Vector3(1.5f,1.3f,0.0f);
			}
			else if (GameData.MAP_ID.lava == mapID )
			{
				character1.GetComponent<tk2dSpriteAnimator>().Play("station_lava_character1");
				character2.GetComponent<tk2dSpriteAnimator>().Play("station_lava_character2");

				character1.transform.localPosition = new Vector3(1.9f,-1.5f,0.0f);
				character2.transform.localPosition = new Vector3(1.3f,-2.4f,0.0f);
				stationEffect.transform.localPosition = new Vector3(1.4f,0.1f,0.0f);
			}
			else if (GameData.MAP_ID.seabed == mapID )
			{
				character2.SetActive(false);
				character1.GetComponent<tk2dSpriteAnimator>().Play("station_seabed_character");

				character1.transform.localPosition = new Vector3(1.4f,-2.0f,0.0f);
				// The effect block above was skipped for seabed, so the effect is hidden here in
				// case an earlier map left it visible.
				stationEffect.SetActive(false);
			}
			else if (GameData.MAP_ID.factory == mapID )
			{
				character2.SetActive(false);
				character1.GetComponent<tk2dSpriteAnimator>().Play("station_factory_character");

				character1.transform.localPosition = new Vector3(1.51f,-2.0f,0.0f);
				stationEffect.transform.localPosition = new Vector3(1.35f,0.52f,0.0f);
			}
			else if (GameData.MAP_ID.sky == mapID )
			{
				character2.SetActive(false);
				character1.GetComponent<tk2dSpriteAnimator>().Play("station_sky_character");

				character1.transform.localPosition = new Vector3(1.51f,-1.75f,0.0f);
				stationEffect.transform.localPosition = new Vector3(1.5f,1.1f,0.0f);
			}
			
		}
	}

	public void startStationAnimation()
	{
		// For every map but seabed the clip name is station_<map>_start, for example
		// station_lava_start.
		if(GameData.getInstance().selectedMap != GameData.MAP_ID.seabed )
		{
			string animationFileName = "station_" + GameData.getInstance().selectedMap.ToString() + "_start";
			// The handler is attached just before the start clip plays, so the idle clip started
			// earlier does not hide the effect when it ends.
			stationEffect.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = _completeStationStartAnimation;
			stationEffect.GetComponent<tk2dSpriteAnimator>().Play(animationFileName);
		}
	}

	//맵 시작 시 애니메이션 종료 시 역 이펙트 숨김.
	void _completeStationStartAnimation( tk2dSpriteAnimator anim, tk2dSpriteAnimationClip clip )
	{
		stationEffect.SetActive( false );
	}
}
