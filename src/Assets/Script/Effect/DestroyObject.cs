/*
 * Plays a named tk2d sprite clip on request and destroys its own GameObject as soon as any clip on
 * that animator finishes.
 */
using UnityEngine;

public class DestroyObject : MonoBehaviour 
{
	tk2dSpriteAnimator _anim;
	
	void Awake()
	{
		_anim = this.GetComponent<tk2dSpriteAnimator>();
		_anim.AnimationCompleted = _completeAnimation;
	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
	public void playAnimation( string fileName )
	{
		_anim.Play( fileName );
	}

	void _completeAnimation( tk2dSpriteAnimator anim, tk2dSpriteAnimationClip clip )
	{
		GameObject.Destroy( this.gameObject );
	}
}
