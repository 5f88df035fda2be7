/*
 * Controls an opposing train sprite and its rail as they move and then drop. initEnemy registers
 * looping up and left clips for the train (TK2D) and the rail (NGUI) with AnimationManager,
 * registering each name only if it is not already known, and then starts upward movement. The
 * run*Move methods switch both loops and record the direction in moveWay. runDropAction latches a
 * flag that makes every later move call return early, stops both loops, and plays a drop clip
 * chosen by the last direction. initEnemy must run first, because the train clip names stay empty
 * until it does.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
	public GameObject enemyRail;
	
	/// <summary>
	/// Drives the train clips directly, and also carries the event and completion callbacks.
	/// </summary>
	private tk2dSpriteAnimator _anim;
	private GameData.TRAIN_ID _trainID;
	private GameData.HERO_WAY _moveWay;
	/// <summary>
	/// Set by runDropAction to block movement; only initEnemy clears it.
	/// </summary>
	private bool _isDropAnimation;

	private string _upRailAnimationName = "ui_pvp2_rail_up";
	private string _leftRailAnimationName = "ui_pvp2_rail_left";
	private string _upAnimationName		= string.Empty;
	private string _leftAnimationName	= string.Empty;

	public GameData.TRAIN_ID trainID
	{
		get { return _trainID; }
	}

	public GameData.HERO_WAY moveWay
	{
		get { return _moveWay; }
	}

	private void Awake()
	{
		_anim = GetComponent<tk2dSpriteAnimator>();
		// Hooked once in Awake, so frame events fire for every clip this animator plays, including
		// the drop clips.
		_anim.AnimationEventTriggered = this.AniEventTrigger;
	}

	
	/// <summary>
	/// Clip names come from the enum's name, so an ID named A gives train_A_up and train_A_left.
	/// </summary>
	public void initEnemy(GameData.TRAIN_ID trainID)
	{
		_trainID = trainID;
		
		// 레일
		if(!enemyRail.GetComponent<AnimationManager>().existAnimationName(_upRailAnimationName))
		{
			// The existence check lets initEnemy run again on the same rail without registering
			// the clip twice.
			enemyRail.GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.NGUI, 
			                                                  _upRailAnimationName, 
			                                                  4, 
			                                                  0.1f, 
			                                                  false);
		}

		if(!enemyRail.GetComponent<AnimationManager>().existAnimationName(_leftRailAnimationName))
		{
			enemyRail.GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.NGUI, 
			                                                  _leftRailAnimationName, 
			                                                  4, 
			                                                  0.1f, 
			                                                  false);
		}

		// 적 기차
		_anim.Play("train_"+trainID+"_up");
		// Stored so runUpMove and runLeftMove can replay the clip without rebuilding the name.
		_upAnimationName = "train_"+trainID+"_up";
		if(!GetComponent<AnimationManager>().existAnimationName(_upAnimationName))
		{
			GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.TK2D, 
			                                                  _upAnimationName, 
			                                                  4, 
			                                                  0.1f, 
			                                                  false);
		}

		_leftAnimationName = "train_"+trainID+"_left";
		if(!GetComponent<AnimationManager>().existAnimationName(_leftAnimationName))
		{
			GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.TK2D, 
			                                                  _leftAnimationName, 
			                                                  4, 
			                                                  0.1f, 
			                                                  false);
		}

		// Cleared before runUpMove, because runUpMove returns immediately while the latch is set.
		_isDropAnimation = false;
		runUpMove();
	}

	public void runLeftMove()
	{
		if(_isDropAnimation)
			return;
		
		// A positive x scale faces left. runRightMove negates it to mirror the same art.
		transform.localScale = new Vector3(75f, 75f, 1);
		_moveWay = GameData.HERO_WAY.LEFT;
		GetComponent<AnimationManager>().playAnimationLoop(_leftAnimationName, true);
		enemyRail.GetComponent<AnimationManager>().playAnimationLoop(_leftRailAnimationName, true);
	}
	
	public void runRightMove()
	{
		if(_isDropAnimation)
			return;
		
		transform.localScale = new Vector3(-75f, 75f, 1);
		_moveWay = GameData.HERO_WAY.RIGHT;
		// Right movement reuses the left clip, and the negative x scale above flips it.
		GetComponent<AnimationManager>().playAnimationLoop(_leftAnimationName, true);
		enemyRail.GetComponent<AnimationManager>().playAnimationLoop(_leftRailAnimationName, true);
	}
	
	public void runUpMove()
	{
		if(_isDropAnimation)
			return;
		
		_moveWay = GameData.HERO_WAY.UP;
		GetComponent<AnimationManager>().playAnimationLoop(_upAnimationName, true);
		enemyRail.GetComponent<AnimationManager>().playAnimationLoop(_upRailAnimationName, true);
	}

	public void runDropAction()
	{
		// Set first, so any move call that arrives during the drop is ignored.
		_isDropAnimation = true;
		
		// Registered before the drop clip starts, so that clip's completion is caught.
		_anim.AnimationCompleted = _completeDropAnimation;
		
		// storm에서 이벤트 발생하면 루프 애니메이션 제거
		GetComponent<AnimationManager>().stopAnimation();
		// Both loops must stop, or the looping move clips would keep running during the drop.
		enemyRail.GetComponent<AnimationManager>().stopAnimation();
		
		// 레일에 있는 화차 제거
		if(_moveWay == GameData.HERO_WAY.UP)
			_anim.Play("train_"+_trainID+"_drop_up");
		else
			_anim.Play("train_"+_trainID+"_drop_left");
		
		// Marks the shared enemy record as dropped once the drop clip has started.
		GPGSManager.getInstance().enemyInfo.isDrop = true;
	}

	// TK2D 애니메이션 이벤트 리스너
	private void AniEventTrigger(tk2dSpriteAnimator anim, tk2dSpriteAnimationClip clip, int index) 
	{
		if(clip.frames[index].eventInt == 1)
		{
		}
		else if(clip.frames[index].eventInt == 2)
		{
		}
		
	}

	private void _completeDropAnimation(tk2dSpriteAnimator anim, tk2dSpriteAnimationClip clip)
	{
		Debug.Log("GPGS COMPLETE DROP ENEMY");
		// Unhooked so that later clips finishing on this animator do not call it again.
		_anim.AnimationCompleted = null;
	}
}
