/*
 * Shows a reward slot button that stays disabled with an mm:ss countdown until a wait time has
 * passed, then plays a looping animation and lets taps open the slot popup. initRewardSlotButton
 * must run first: it stores the popup-close callback and either starts the animation at once or
 * turns on the countdown flag. While the flag is set, Update calls _updateSlotTime every frame,
 * and that method clears the flag through _playSlotButtonAnimation when the wait runs out. The
 * same flag makes onSelectRewardSlotButton ignore taps during the countdown.
 */
using UnityEngine;

public class RewardSlotButtonManager : MonoBehaviour 
{
	public GameObject slotButton;
	public UILabel timeLabel;
	
	/// <summary>
	/// True only during the countdown: Update then refreshes the label each frame, and taps on the
	/// button do nothing.
	/// </summary>
	private bool _isActiveTimeLabel = false;
	private System.Action _completeCloseSlotPopup = null;
	private string _slotAniName = "ui_gameover_button_slot";



	void Update()
	{
		if(_isActiveTimeLabel == true)
		{
			_updateSlotTime();
		}
	}

	void _playSlotButtonAnimation()
	{
		timeLabel.enabled = false;

		// The animation is added to the AnimationManager only once, so repeated calls reuse the
		// same entry.
		if(slotButton.GetComponent<AnimationManager>().existAnimationName(_slotAniName) == false)
		{
			slotButton.GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.NGUI, _slotAniName, 4, 0.1f);
		}

		slotButton.GetComponent<AnimationManager>().stopAnimation();
		slotButton.GetComponent<AnimationManager>().playAnimationLoop(_slotAniName);

		_isActiveTimeLabel = false;
	}

	void _updateSlotTime()
	{
		// Elapsed whole seconds since startTimeSlot; the division by 1000 means both times are in
		// milliseconds.
		long currentTime = (GameData.getInstance().getCurrentTime()-GameData.getInstance().startTimeSlot)/1000L;
		int rewardVideoTime = GameData.getInstance().getRewardVideoTime(GameData.getInstance().slotRewardCount);

		if(currentTime >= rewardVideoTime)
		{
			_playSlotButtonAnimation();
		}
		else
		{
			// Example: with a 300 s wait and 175 s elapsed, 125 s remain, giving minute 2 and
			// second 5, padded to "02:05".
			float remainTime = rewardVideoTime - currentTime;
			int second = (int)remainTime%60;
			int min = (int)remainTime/60;

			string secondText = second.ToString();
			if(second < 10)
				secondText = "0" + second.ToString();

			string minText = min.ToString();
			if(min < 10)
				minText = "0" + min.ToString();
			
			timeLabel.GetComponent<UILabel>().text = minText + ":" + secondText;
		}
	}

	

	public void initRewardSlotButton(System.Action completeCloseSlotPopup)
	{
		float currentTime = (GameData.getInstance().getCurrentTime()-GameData.getInstance().startTimeSlot)/1000L;
		float rewardVideoTime = GameData.getInstance().getRewardVideoTime(GameData.getInstance().slotRewardCount);

		_completeCloseSlotPopup = completeCloseSlotPopup;

		if(currentTime >= rewardVideoTime)
		{
			_playSlotButtonAnimation();
		}
		else
		{
			slotButton.GetComponent<AnimationManager>().stopAnimation();
			slotButton.GetComponent<UISprite>().spriteName = "ui_gameover_button_slot_off";
			timeLabel.enabled = true;
			_isActiveTimeLabel = true;
		}
	}

	public void onSelectRewardSlotButton()
	{
		if(_isActiveTimeLabel)
			return;

		GameData.getInstance().getMainGame().showRewardSlotPopup(_completeCloseSlotPopup);
	}
}
