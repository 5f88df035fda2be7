/*
 * Shows the ready countdown clip, and when the clip ends it runs the caller's callback and then
 * hides itself.
 */
using UnityEngine;

public class CountManager : MonoBehaviour 
{
	public GameObject countAnimation;

	System.Action _completeAnimation;

	///<summary>
	/// 카운트 애니메이션 실행.
	/// </summary>
	public void playCountAnimation( System.Action completeAnimation )
	{
		_completeAnimation = completeAnimation;

		this.gameObject.SetActive( true );		
		countAnimation.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = _completeCountAnimation;
		countAnimation.GetComponent<tk2dSpriteAnimator>().Play("ready_count");
	}

	///<summary>
	/// 카운트 애니메이션 완료.
	/// </summary>
	void _completeCountAnimation( tk2dSpriteAnimator anim, tk2dSpriteAnimationClip clip )
	{
		// With a null callback the object stays visible after the countdown, because hiding
		// happens only inside this check.
		if(_completeAnimation != null)
		{
			_completeAnimation();
			this.gameObject.SetActive( false );
		}
	}
}
