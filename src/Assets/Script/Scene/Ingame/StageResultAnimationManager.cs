/*
 * Shows itself to play the stage start, clear or failed tk2d clip and hides itself when whichever
 * clip finishes.
 */
using UnityEngine;

/*
 * 게임 시작 시 출력되는 애니메이션 매니저
 * */
public class StageResultAnimationManager : MonoBehaviour 
{	
	tk2dSpriteAnimator _anim;
	
	void Awake()
	{
		_anim = this.GetComponent<tk2dSpriteAnimator>();
		// One handler, set once here, covers all three clips, so every play method has to activate
		// the object again.
		_anim.AnimationCompleted = _completeResultAnimation;
	}

	/// <summary>
	/// 게임 시작 시 애니메이션
	/// </summary>		
	public void playStartAnimation()
	{
		this.gameObject.SetActive( true );
		_anim.Play("stage_start");
	}

	public void playClearAnimation()
	{
		this.gameObject.SetActive( true );
		_anim.Play("pvp_clear");
	}

	public void playFailedAnimation()
	{
		this.gameObject.SetActive( true );
		_anim.Play("pvp_failed");
	}

	void _completeResultAnimation( tk2dSpriteAnimator anim, tk2dSpriteAnimationClip clip )
	{
		this.gameObject.SetActive( false );
	}
}
