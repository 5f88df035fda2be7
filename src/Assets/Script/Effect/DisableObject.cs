/*
 * Destroys, rather than disables, its own GameObject when any clip on the attached tk2d animator
 * completes.
 */
using UnityEngine;

public class DisableObject : MonoBehaviour
{
	tk2dSpriteAnimator _anim;

	void Awake()
	{
		_anim = this.GetComponent<tk2dSpriteAnimator>();
		_anim.AnimationCompleted = completeAnimation;
	}
	
	void completeAnimation( tk2dSpriteAnimator anim, tk2dSpriteAnimationClip clip )
	{
		GameObject.Destroy( this.gameObject );
	}
}
