/*
 * Controls a turn-point marker with three animation states kept in one name table. Awake registers
 * the three animations with the attached AnimationManager. playAnimation shows the marker and
 * marks it in use. completeHitAnimation hides it and frees it, and updateAnimationSpeed retunes
 * all three animations together.
 */
using UnityEngine;
using System.Collections.Generic;

public class TurnPointManager : MonoBehaviour {

	public enum TURN_POINT_TYPE {
		READY,
		ON,
		HIT
	}

	private bool _isUse;
	private int _blockIndex;

	private Dictionary<TURN_POINT_TYPE, string> _aniNameDic = new Dictionary<TURN_POINT_TYPE, string>();

	public bool isUse {
		get { return _isUse; }
	}

	public int blockIndex {
		get { return _blockIndex; }
		set { _blockIndex = value; }
	}

	// Use this for initialization
	void Awake () {
		_aniNameDic [TURN_POINT_TYPE.READY] = "effect_turnpoint_ready";
		_aniNameDic [TURN_POINT_TYPE.ON] = "effect_turnpoint_on";
		_aniNameDic [TURN_POINT_TYPE.HIT] = "effect_turnpoint_hit";

		// Each animation is registered only if the AnimationManager does not already have that
		// name, so running Awake again does not register it twice.
		if (GetComponent<AnimationManager> ().existAnimationName (_aniNameDic [TURN_POINT_TYPE.READY]) == false) {
			GetComponent<AnimationManager> ().setAnimation (AnimationManager.SPRITE_TYPE.TK2D, _aniNameDic [TURN_POINT_TYPE.READY], 4, 0.1f, false);
		}
		if (GetComponent<AnimationManager> ().existAnimationName (_aniNameDic [TURN_POINT_TYPE.ON]) == false) {
			GetComponent<AnimationManager> ().setAnimation (AnimationManager.SPRITE_TYPE.TK2D, _aniNameDic [TURN_POINT_TYPE.ON], 4, 0.1f, false);
		}

		if (GetComponent<AnimationManager> ().existAnimationName (_aniNameDic [TURN_POINT_TYPE.HIT]) == false) {
			GetComponent<AnimationManager> ().setAnimation (AnimationManager.SPRITE_TYPE.TK2D, _aniNameDic [TURN_POINT_TYPE.HIT], 4, 0.1f, false);
		}
	}

	// Use this for initialization
	void Start () {
	
	}

	public void playAnimation(TURN_POINT_TYPE type) {
		_isUse = true;
		gameObject.SetActive (true);
		// HIT plays nothing: it immediately hides the marker and clears isUse. READY and ON play
		// their animation with true passed to playAnimation and no completion callback, so the
		// marker stays visible until completeHitAnimation runs.
		if (type == TURN_POINT_TYPE.HIT) {
			completeHitAnimation ();
		} else {
			GetComponent<AnimationManager>().playAnimation(_aniNameDic[type], true, null);
		}
	}

	public void updateAnimationSpeed(float speed) {
		// The given speed is divided by 4 before it is applied; for example, 2 becomes 0.5 for all
		// three animations.
		float aniSpeed = speed / 4;
		GetComponent<AnimationManager> ().updateAnimationSpeed (_aniNameDic [TURN_POINT_TYPE.READY], aniSpeed);
		GetComponent<AnimationManager> ().updateAnimationSpeed (_aniNameDic [TURN_POINT_TYPE.ON], aniSpeed);
		GetComponent<AnimationManager> ().updateAnimationSpeed (_aniNameDic [TURN_POINT_TYPE.HIT], aniSpeed);
	}

	public void completeHitAnimation() {
		gameObject.SetActive (false);
		_isUse = false;
	}
}
