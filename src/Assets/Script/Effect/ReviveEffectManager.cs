/*
 * Plays the effect_revive clip on an object that is shown for the clip and hidden when it ends.
 */
using UnityEngine;

public class ReviveEffectManager : MonoBehaviour 
{
	tk2dSpriteAnimator _anim;

	void Awake()
	{
		_anim = GetComponent<tk2dSpriteAnimator>();
	}
	
	// Use this for initialization
	void Start () 
	{
	
	}

	///<summary>
	/// 애니메이션을 실행한다.
	/// </summary>
	public void playAnimation()
	{
		// Activation comes first because the object is hidden after each run.
		this.gameObject.SetActive( true );
		_anim.AnimationCompleted = _completeReviveAnimation;
		_anim.Play("effect_revive");
	}

	void _completeReviveAnimation( tk2dSpriteAnimator anim, tk2dSpriteAnimationClip clip )
	{
		this.gameObject.SetActive( false );
	}
}
