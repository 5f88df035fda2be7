/*
 * Shows its object and plays a named animation through the attached AnimationManager, hiding the
 * object when that animation's completion callback runs.
 */
using UnityEngine;

public class TrainMoveEffectManager : MonoBehaviour {

	public void playAnimation(string aniName) {
		gameObject.SetActive (true);
		GetComponent<AnimationManager> ().playAnimation (aniName, false, _completeAnimation);
	}

	private void _completeAnimation() {
		gameObject.SetActive (false);
	}
}
