/*
 * Drives the speed lever UI. initSpeedLever resets the lever and locks the gear slots from maxGear
 * onward. updateGear lights one slot and plays the spark effect over it. The press and release
 * handlers swap the lever sprites, and a press asks the main game to raise the speed. Start has to
 * register the effect animation before updateGear plays it.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpeedLeverManager : MonoBehaviour 
{
	public GameObject lever;
	public GameObject leverMax;
	public GameObject leverOn;
	public List<GameObject> speedGearList = new List<GameObject>();
	public List<GameObject> speedGearOnList = new List<GameObject>();

	public GameObject speedEffect;

	int _maxGear;

	string _effectAniName = "ui_in_speed_effect";

	// Use this for initialization
	public void Start () 
	{
		speedEffect.GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.NGUI, _effectAniName, 3, 0.05f, false);
	}

	public void initSpeedLever( int maxGear )
	{
		lever.SetActive( true );
		leverMax.SetActive( false );
		speedEffect.SetActive( false );
		leverOn.SetActive( true );
		lever.GetComponent<UISprite>().spriteName = "ui_in_button_speedup_idle";

		_maxGear = maxGear;
		// Slot 0 is never changed. With maxGear 3, slots 1 and 2 are hidden and given their bar
		// sprites, and slots 3 and up show the lock sprite.
		for(int i = 0 ; i < speedGearList.Count ; i++ )
		{
			//0번은 움직이지 않는다.
			if(i != 0 )
			{
			
				//레벨 확인 후 Off 처리.
				if( i < maxGear )
				{
					speedGearList[i].SetActive( false );
					speedGearList[i].GetComponent<UISprite>().spriteName = "ui_character_info_speed_bar" + (i + 1).ToString();
				}
				else
				{
					//잠금 표시
					speedGearList[i].SetActive( true );
					speedGearOnList[i].SetActive( false );
					speedGearList[i].GetComponent<UISprite>().spriteName = "ui_character_info_speed_lock";
				}
			}
		}
	}

	void _completeEffectAnimation()
	{
		speedEffect.SetActive( false );
	}

	///<summary>
	/// 기어 레벨을 변경한다.
	/// </summary>
	public void updateGear( int gearLevel )
	{
		// Reaching the unlocked maximum swaps the normal lever for the max lever, and the lever
		// stays swapped until initSpeedLever runs again.
		if(gearLevel >= _maxGear)
		{
			lever.SetActive( false );
			leverMax.SetActive( true );
		}

		// Gear levels start at 1 and the lists start at 0, so gear 3 uses index 2 and places the
		// effect at x = 7 + 2 * 10 = 27.
		int index = gearLevel - 1;

		speedEffect.SetActive(true);
		speedEffect.transform.localPosition = new Vector3( 7.0f + index * 10.0f,-1.0f,0.0f);
		speedEffect.GetComponent<AnimationManager>().playAnimation( _effectAniName, true, _completeEffectAnimation);

		speedGearList[index].SetActive( true );
		speedGearOnList[ index ].SetActive( true );
		speedGearOnList[ index ].GetComponent<TweenAlpha>().enabled = true;
		speedGearOnList[ index ].GetComponent<TweenAlpha>().ResetToBeginning();
	}
	
	public void onPressLever()
	{
		leverOn.SetActive( false );
		GameData.getInstance().getMainGame().upLever();
		lever.GetComponent<UISprite>().spriteName = "ui_in_button_speedup_on";
	}

	public void onReleaseLever()
	{
		leverOn.SetActive( true );
		lever.GetComponent<UISprite>().spriteName = "ui_in_button_speedup_idle";
	}
}
