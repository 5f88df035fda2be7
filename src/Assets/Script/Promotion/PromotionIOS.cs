/*
 * Shows a promotional icon after a short delay and later shrinks it away. Update counts elapsed
 * time. After 1.5 s it calls openPopup and restarts the count. Thirty seconds later it calls
 * closePopup once. closePopup arms a flag, and completeClose then destroys the object. The mark
 * and the icon use the same TweenScale pattern in opposite directions. Tapping the icon asks the
 * main game to open the promotion popup.
 */
using UnityEngine;

public class PromotionIOS : MonoBehaviour
{
	public GameObject animation;
	public GameObject animationMark;

	private AnimationCurve _closeCurve = new AnimationCurve(new Keyframe(0f, 1.5f, 1.5f, 1f),new Keyframe(0.35f, 1.6f, 1.6f, 1f), new Keyframe(1f, 0f, 0f, 1f));
	private AnimationCurve _openCurve;

	private bool _isCloseAnimation;
	
	/// <summary>
	/// Seconds since Start until the icon opens, then seconds since it opened.
	/// </summary>
	private float _nowTime;

	// 프로모션 팝업 등장 관련
	private bool _isShowAnimation;
	private bool _isHideAnimation;

	private bool _isShowPromotionPopup;

	private bool _isShowMark;
	private bool _isHideMark;
	
	/// <summary>
	/// The icon's loop is registered and started here, then the object is hidden until openPopup
	/// activates it.
	/// </summary>
	private void Start()
	{
		_isShowAnimation = false;
		_isShowPromotionPopup = false;
		_isShowMark = false;
		_isHideMark = false;

		animationMark.SetActive(false);

		string animationName = "ui_button_infinitestairs";
		animation.GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.NGUI, animationName, 6, 0.1f, false);
		animation.GetComponent<AnimationManager>().playAnimationLoop(animationName, false);

		animation.SetActive(false);
	}
	
	private void Update()
	{
		if(!_isShowAnimation)
		{
			if(_nowTime >= 1.5f)
			{
				openPopup();
				// The count restarts, so the 30 s hide delay runs from the open. The close
				// therefore comes about 31.5 s after Start.
				_nowTime = 0;
				_isShowAnimation = true;
			}
		}
		else
		{
			if(_nowTime >= 30f && !_isHideAnimation)
			{
				closePopup();
				// The flag stops closePopup from firing again on every later frame.
				_isHideAnimation = true;
			}
		}
		
		_nowTime += Time.deltaTime;
	}

	public void showMark()
	{
		animationMark.SetActive(true);
		animationMark.GetComponent<TweenScale>().method = UITweener.Method.BounceIn;
		// The mark bounces from zero to twice its size. hideMark runs the same tween in reverse.
		animationMark.GetComponent<TweenScale>().from = new Vector3(0, 0, 1);
		animationMark.GetComponent<TweenScale>().to = new Vector3(2, 2, 1);
		animationMark.GetComponent<TweenScale>().enabled = true;
		animationMark.GetComponent<TweenScale>().ResetToBeginning();
	}

	public void hideMark()
	{
		animationMark.GetComponent<TweenScale>().method = UITweener.Method.BounceIn;
		animationMark.GetComponent<TweenScale>().from = new Vector3(2, 2, 1);
		animationMark.GetComponent<TweenScale>().to = new Vector3(0, 0, 1);
		animationMark.GetComponent<TweenScale>().ResetToBeginning();
		animationMark.GetComponent<TweenScale>().enabled = true;
	}

	
	public void openPopup()
	{
		animation.SetActive(true);
		animation.GetComponent<TweenScale>().method = UITweener.Method.BounceIn;
		animation.GetComponent<TweenScale>().from = new Vector3(0, 0, 1);
		animation.GetComponent<TweenScale>().to = new Vector3(1.5f, 1.5f, 1);
		animation.GetComponent<TweenScale>().enabled = true;
		animation.GetComponent<TweenScale>().ResetToBeginning();
	}
	
	public void closePopup()
	{
		animation.GetComponent<TweenScale>().method = UITweener.Method.BounceIn;
		animation.GetComponent<TweenScale>().from = new Vector3(1.5f, 1.5f, 1);
		animation.GetComponent<TweenScale>().to = new Vector3(0, 0, 1);
		animation.GetComponent<TweenScale>().ResetToBeginning();
		animation.GetComponent<TweenScale>().enabled = true;
		
		// Arms completeClose. Without it, completeClose does nothing.
		_isCloseAnimation = true;
	}
	
	/// <summary>
	/// Destroys the object only after closePopup has run, then clears the flag.
	/// </summary>
	public void completeClose()
	{
		if(_isCloseAnimation)
		{
			Destroy(gameObject);
			_isCloseAnimation = false;
		}
	}
	
	public void onSelectIcon()
	{
		_isShowPromotionPopup = true;
		GameData.getInstance().getMainGame ().showPromotionPopup();
	}
}
