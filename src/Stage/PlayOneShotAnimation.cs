/*
 * Shows its object, plays a named tk2d clip, and hides the object again when the animator reports
 * the clip completed; Awake must run first to wire that callback.
 */
using UnityEngine;

public class PlayOneShotAnimation : MonoBehaviour {

	private tk2dSpriteAnimator _anim;

	private void Awake() {
		_anim = GetComponent<tk2dSpriteAnimator> ();
		_anim.AnimationCompleted = _completeAnimation;
	}

	public void playOneShot(string aniName) {
		gameObject.SetActive (true);
		_anim.Play (aniName);
	}

	private void _completeAnimation(tk2dSpriteAnimator anim, tk2dSpriteAnimationClip clip) {
		gameObject.SetActive (false);
	}
}
