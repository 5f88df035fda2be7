/*
 * Offers a slot spin in exchange for watching a video ad. When the ad completes, _runSlot takes
 * the next item from the persisted queue GameData.slotItemList and saves the updated state. It
 * then spawns a RewardSlotManager child to animate that item. If the queue is empty, it is first
 * refilled with a shuffled bag of 21 items, so payouts follow fixed proportions across each cycle
 * of spins. _isActiveSlotAnimation blocks closing while a spin runs. When the slot reports
 * completion, the popup calls its own callback and hides.
 */
using UnityEngine;
using System.Collections.Generic;

public class RewardSlotPopupManager : MonoBehaviour 
{
	public GameObject rewardSlotPrefab;
	public GameObject title;
	public GameObject videoButton;
	public GameObject slotAnimation;

	/// <summary>
	/// Set true for a spin's duration so onSelectClose ignores close requests that would hide the
	/// running slot.
	/// </summary>
	private bool _isActiveSlotAnimation = false;
	private System.Action _completeCloseSlotPopup = null;



	void OnEnable()
	{
		if(GameData.getInstance().popupTypeList.Contains(GameData.POPUP_TYPE.REWARD_SLOT_POPUP) == false)
		{
			GameData.getInstance().popupTypeList.Add(GameData.POPUP_TYPE.REWARD_SLOT_POPUP);
		}
		
		Debug.Log("REWARD SLOT POPUP ENABLE");
	}
	
	void OnDisable()
	{
		if(GameData.getInstance().popupTypeList.Contains(GameData.POPUP_TYPE.REWARD_SLOT_POPUP) == true)
		{
			GameData.getInstance().popupTypeList.Remove(GameData.POPUP_TYPE.REWARD_SLOT_POPUP);
		}
		
		Debug.Log("REWARD SLOT POPUP DISABLE");
	}
	
	

	/// <summary>
	/// Stores the close callback and picks Korean or English title and button sprites; any language
	/// other than Korean gets English.
	/// </summary>
	public void initRewardSlotPopup(System.Action completeCloseSlotPopup)
	{
		_completeCloseSlotPopup = completeCloseSlotPopup;

		if(LanguageManager.getInstance().languageType == LanguageManager.LANGUAGE_TYPE.KOREAN)
		{
			title.GetComponent<UISprite>().spriteName = "ui_slot_video_title_kr";
			videoButton.GetComponent<UISprite>().spriteName = "ui_slot_button_kr";
		}
		else
		{
			title.GetComponent<UISprite>().spriteName = "ui_slot_video_title_en";
			videoButton.GetComponent<UISprite>().spriteName = "ui_slot_button_en";
		}
	}

	public void onSelectVideo()
	{
		GameData.getInstance().showVideoAds(_completeVideoAds);
	}

	/// <summary>
	/// A cancelled or failed ad (false) does nothing, so the popup stays open with no spin.
	/// </summary>
	void _completeVideoAds(bool isComplete)
	{
		if(isComplete)
		{
			_runSlot();
		}
	}

	void _runSlot()
	{
		_isActiveSlotAnimation = true;
		
		// The item is read before RemoveAt(0), because _getSlotItem may first refill an empty
		// queue; the removal then uses up that item.
		GameData.SLOT_ITEM_ID slotItemID = _getSlotItem();
		GameData.getInstance().slotRewardCount++;
		GameData.getInstance().slotItemList.RemoveAt(0);
		GameData.getInstance().startTimeSlot = GameData.getInstance().getCurrentTime();
		
		// Saving before the slot is spawned means the drawn item, the count and the start time are
		// already stored as used.
		SaveData.getInstance().setData(SaveData.SAVE_DATA.SLOT_REWARD_COUNT, GameData.getInstance().slotRewardCount.ToString());
		SaveData.getInstance().setData(SaveData.SAVE_DATA.SLOT_ITEM_LIST, SaveData.getInstance().getDictionaryToString(GameData.getInstance().slotItemList));
		SaveData.getInstance().setData(SaveData.SAVE_DATA.SLOT_START_TIME, GameData.getInstance().startTimeSlot.ToString());
		SaveData.getInstance().updateSaveData();
		
		GameObject selectSlot = Instantiate(rewardSlotPrefab) as GameObject;
		// After reparenting, local position and scale are reset so the slot sits centred at unit
		// scale inside the popup.
		selectSlot.transform.parent = transform;
		selectSlot.transform.localPosition = new Vector3(0f, 0f, 0f);
		selectSlot.transform.localScale = new Vector3(1f, 1f, 1f);
		selectSlot.SetActive(true);
		selectSlot.GetComponent<RewardSlotManager>().initRewardSlot(slotItemID, _completeGetSlot);
	}

	GameData.SLOT_ITEM_ID _getSlotItem()
	{
		if(GameData.getInstance().slotItemList.Count == 0)
		{
			_setSlotItemList();
		}

		return GameData.getInstance().slotItemList[0];
	}

	/// <summary>
	/// Appends one random order of the bag: 2×COIN_100, 8×COIN_200, 3×COIN_300, 3×COIN_400 and
	/// 5×COIN_500.
	/// </summary>
	void _setSlotItemList()
	{
		List<GameData.SLOT_ITEM_ID> tempSlotItemList = new List<GameData.SLOT_ITEM_ID>();
		
		tempSlotItemList.Add(GameData.SLOT_ITEM_ID.COIN_100);
		tempSlotItemList.Add(GameData.SLOT_ITEM_ID.COIN_100);
		tempSlotItemList.Add(GameData.SLOT_ITEM_ID.COIN_200);
		tempSlotItemList.Add(GameData.SLOT_ITEM_ID.COIN_200);
		tempSlotItemList.Add(GameData.SLOT_ITEM_ID.COIN_200);
		tempSlotItemList.Add(GameData.SLOT_ITEM_ID.COIN_200);
		tempSlotItemList.Add(GameData.SLOT_ITEM_ID.COIN_200);
		tempSlotItemList.Add(GameData.SLOT_ITEM_ID.COIN_200);
		tempSlotItemList.Add(GameData.SLOT_ITEM_ID.COIN_200);
		tempSlotItemList.Add(GameData.SLOT_ITEM_ID.COIN_200);
		tempSlotItemList.Add(GameData.SLOT_ITEM_ID.COIN_300);
		tempSlotItemList.Add(GameData.SLOT_ITEM_ID.COIN_300);
		tempSlotItemList.Add(GameData.SLOT_ITEM_ID.COIN_300);
		tempSlotItemList.Add(GameData.SLOT_ITEM_ID.COIN_400);
		tempSlotItemList.Add(GameData.SLOT_ITEM_ID.COIN_400);
		tempSlotItemList.Add(GameData.SLOT_ITEM_ID.COIN_400);
		tempSlotItemList.Add(GameData.SLOT_ITEM_ID.COIN_500);
		tempSlotItemList.Add(GameData.SLOT_ITEM_ID.COIN_500);
		tempSlotItemList.Add(GameData.SLOT_ITEM_ID.COIN_500);
		tempSlotItemList.Add(GameData.SLOT_ITEM_ID.COIN_500);
		tempSlotItemList.Add(GameData.SLOT_ITEM_ID.COIN_500);

		while(tempSlotItemList.Count > 0)
		{
			// Random.Range with ints excludes the upper bound, so with 21 items left the index is
			// 0 to 20. Each pick is removed, so every bag item is drawn exactly once.
			int index = Random.Range(0, tempSlotItemList.Count);
			GameData.getInstance().slotItemList.Add(tempSlotItemList[index]);
			tempSlotItemList.RemoveAt(index);
		}
	}

	void _completeGetSlot()
	{
		// The flag must be cleared first, or onSelectClose would return early and the popup would
		// stay visible.
		_isActiveSlotAnimation = false;
		_completeCloseSlotPopup();
		onSelectClose();
	}

	public void onSelectClose()
	{
		if(_isActiveSlotAnimation)
			return;

		// The popup is deactivated rather than destroyed so it can be reused; OnDisable takes it
		// out of the popup list.
		this.gameObject.SetActive(false);
	}
}
