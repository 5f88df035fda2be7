/*
 * Runs a slot-machine animation for one item chosen in advance, then pays out its coins and shows
 * the reward popup. initRewardSlot starts the four animators and schedules _stopRewardSlot two
 * seconds later. Each time the item animator finishes a clip, _completeItemAnimation moves
 * _itemAnimationType forward from START to ING, then STOP to GET_REWARD. The last step schedules
 * _showRewardPopup, which calls the caller's callback, destroys this object and credits the
 * reward.
 */
using UnityEngine;

public class RewardSlotManager : MonoBehaviour 
{
	/// <summary>
	/// Stages of the item animator; _completeItemAnimation uses the current stage to choose its
	/// next step.
	/// </summary>
	public enum ITEM_ANIMATION_TYPE
	{
		START = 0,
		ING,
		STOP,
		GET_REWARD
	}

	public GameObject item;
	public GameObject mouth;
	public GameObject top;
	public GameObject effect;

	public AudioClip soundSlotStart;
	public AudioClip soundSlotStop;

	/// <summary>
	/// Reset to START by initRewardSlot, so a reused prefab always begins with the start clip.
	/// </summary>
	private ITEM_ANIMATION_TYPE _itemAnimationType = ITEM_ANIMATION_TYPE.START;

	private GameData.SLOT_ITEM_ID _slotItemID;
	private System.Action _completeGetReward = null;



	/// <summary>
	/// Registers this slot in the shared popup list while it is visible; the Contains check keeps
	/// the entry from being added twice.
	/// </summary>
	void OnEnable()
	{
		if(GameData.getInstance().popupTypeList.Contains(GameData.POPUP_TYPE.REWARD_SLOT) == false)
		{
			GameData.getInstance().popupTypeList.Add(GameData.POPUP_TYPE.REWARD_SLOT);
		}

		Debug.Log("REWARD SLOT ENABLE");
	}

	void OnDisable()
	{
		if(GameData.getInstance().popupTypeList.Contains(GameData.POPUP_TYPE.REWARD_SLOT) == true)
		{
			GameData.getInstance().popupTypeList.Remove(GameData.POPUP_TYPE.REWARD_SLOT);
		}

		Debug.Log("REWARD SLOT DISABLE");
	}

	/// <summary>
	/// Entry point for a spawned slot; completeGetReward must be non-null, because _showRewardPopup
	/// calls it without a check.
	/// </summary>
	public void initRewardSlot(GameData.SLOT_ITEM_ID slotItemID, System.Action completeGetReward)
	{
		_slotItemID = slotItemID;
		_itemAnimationType = ITEM_ANIMATION_TYPE.START;
		_completeGetReward = completeGetReward;
		
		// The completion handler is attached before any clip plays, so the end of slot_start is
		// caught.
		item.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = _completeItemAnimation;
		item.GetComponent<tk2dSpriteAnimator>().Play("slot_start");
		top.GetComponent<tk2dSpriteAnimator>().Play("slot_top");
		mouth.GetComponent<tk2dSpriteAnimator>().Play("slot_mouth");
		effect.GetComponent<tk2dSpriteAnimator>().Play("slot_effect_on");

		GameData.getInstance().getMainGame().playAudioClip(soundSlotStart);

		// The stop is based on time, not on clip completion, so the spin lasts about two seconds
		// whatever the ing clip's length.
		Invoke("_stopRewardSlot", 2f);
	}

	void _stopRewardSlot()
	{
		_itemAnimationType = ITEM_ANIMATION_TYPE.STOP;
		item.GetComponent<tk2dSpriteAnimator>().Play("slot_stop");
	}

	/// <summary>
	/// Completions while the stage is ING do nothing, so the ing clip keeps running until
	/// _stopRewardSlot switches the stage to STOP.
	/// </summary>
	void _completeItemAnimation(tk2dSpriteAnimator anim, tk2dSpriteAnimationClip clip)
	{
		if(_itemAnimationType == ITEM_ANIMATION_TYPE.START)
		{
			item.GetComponent<tk2dSpriteAnimator>().Play("slot_ing");
			_itemAnimationType = ITEM_ANIMATION_TYPE.ING;
		}
		else if(_itemAnimationType == ITEM_ANIMATION_TYPE.STOP)
		{
			// Any id not listed below keeps the small coin clip. For example, COIN_300 selects
			// slot_coin_normal.
			string aniName = "slot_coin_small";
			switch(_slotItemID)
			{
			case GameData.SLOT_ITEM_ID.COIN_100:
				aniName = "slot_coin_small";
				break;
			case GameData.SLOT_ITEM_ID.COIN_200:
			case GameData.SLOT_ITEM_ID.COIN_300:
				aniName = "slot_coin_normal";
				break;
			case GameData.SLOT_ITEM_ID.COIN_400:
			case GameData.SLOT_ITEM_ID.COIN_500:
				aniName = "slot_coin_big";
				break;
			}

			item.GetComponent<tk2dSpriteAnimator>().Play(aniName);
			effect.GetComponent<tk2dSpriteAnimator>().Play("slot_effect_off");
			top.GetComponent<tk2dSpriteAnimator>().Stop();
			mouth.GetComponent<tk2dSpriteAnimator>().Stop();
			_itemAnimationType = ITEM_ANIMATION_TYPE.GET_REWARD;
		}
		else if(_itemAnimationType == ITEM_ANIMATION_TYPE.GET_REWARD)
		{
			GameData.getInstance().getMainGame().playAudioClip(soundSlotStop);
			// Waits 2.5 seconds so the result stays on screen before the popup replaces it.
			Invoke("_showRewardPopup", 2.5f);
		}
	}

	void _showRewardPopup()
	{
		GameData.REWARD_TYPE rewardType = GameData.REWARD_TYPE.COIN;
		// The default of COIN and 100 covers ids the switch does not list.
		int coinCount = 100;

		switch(_slotItemID)
		{
		case GameData.SLOT_ITEM_ID.COIN_100:
			rewardType = GameData.REWARD_TYPE.COIN;
			coinCount = 100;
			break;

		case GameData.SLOT_ITEM_ID.COIN_200:
			rewardType = GameData.REWARD_TYPE.COIN;
			coinCount = 200;
			break;

		case GameData.SLOT_ITEM_ID.COIN_300:
			rewardType = GameData.REWARD_TYPE.COIN;
			coinCount = 300;
			break;

		case GameData.SLOT_ITEM_ID.COIN_400:
			rewardType = GameData.REWARD_TYPE.COIN;
			coinCount = 400;
			break;

		case GameData.SLOT_ITEM_ID.COIN_500:
			rewardType = GameData.REWARD_TYPE.COIN;
			coinCount = 500;
			break;
		}

		_completeGetReward();
		// Destroy is deferred until the end of the frame, so the reward code below still runs on
		// this instance.
		onSelectClose();

		if(rewardType == GameData.REWARD_TYPE.COIN)
		{
			GameData.getInstance().playData.coinCount += coinCount;
			GameData.getInstance().updateCoinCount(true);
		}
		else if(rewardType == GameData.REWARD_TYPE.DASH_TICKET)
		{
			// Dash tickets are saved right away, while coins are handled by updateCoinCount.
			GameData.getInstance().playData.dashTicket += coinCount;
			SaveData.getInstance().setData(SaveData.SAVE_DATA.DASH_TICKET, GameData.getInstance().playData.dashTicket.ToString());
			SaveData.getInstance().updateSaveData();
		}

		GameData.getInstance().getMainGame().showRewardPopup(rewardType, coinCount);
	}

	public void onSelectClose()
	{
		Destroy(this.gameObject);	
	}
}
