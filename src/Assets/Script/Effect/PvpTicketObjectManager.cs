using UnityEngine;

public class PvpTicketObjectManager : MonoBehaviour 
{
	tk2dSpriteAnimator _anim;

	public AudioClip coinSound;

	void Awake()
	{
		_anim = this.GetComponent<tk2dSpriteAnimator>();
	}
	
	// Use this for initialization
	void Start () 
	{
	}

	///<summary>
	/// 회전 하는 애니메이션을 실행한다.
	/// </summary>
	public void playTurnAnimation( bool isBigCoin = false )
	{
		_anim.Play("pvp_turn");
	}

	///<summary>
	/// 돈을 획득할 때 발생하는 애니메이션을 실행한다.
	/// </summary>
	public void playGetAnimation()
	{
		if( GameData.getInstance().configInfo.isOnSound == true )
			GetComponent<AudioSource>().PlayOneShot(coinSound);

		_anim.Play("pvp_get");
		_anim.AnimationCompleted = _completeGetAnimation;
	}

	void _completeGetAnimation( tk2dSpriteAnimator anim, tk2dSpriteAnimationClip clip )
	{
		this.gameObject.SetActive( false );
	}
}
