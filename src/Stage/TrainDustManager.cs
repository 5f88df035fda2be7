/*
 * Reusable dust effect: playAnimation marks it in use and shows it, while stopAnimation, called
 * directly or when a clip completes, hides it and frees it for reuse.
 */
using UnityEngine;

public class TrainDustManager : MonoBehaviour {

	private bool _isUse;
	private tk2dSpriteAnimator _anim;

	public bool isUse {
		get { return _isUse; }
	}

	private void Awake() {
		_anim = GetComponent<tk2dSpriteAnimator> ();
		// Plain assignment replaces any other completion handler on this animator.
		_anim.AnimationCompleted = _completePlayAnimation;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	public void playAnimation(string aniName) {
		_isUse = true;
		gameObject.SetActive (true);
		_anim.Play (aniName);
	}

	public void stopAnimation() {
		_isUse = false;
		gameObject.SetActive (false);
	}
	
	private void _completePlayAnimation(tk2dSpriteAnimator anim, tk2dSpriteAnimationClip clip) {
		stopAnimation ();
	}
}
