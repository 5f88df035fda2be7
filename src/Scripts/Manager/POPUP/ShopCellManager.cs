/*
 * Drives one shop list cell: it shows an item's icon, amount and bonus, plus either a price or a
 * free-video look, and passes the cell's item index to a callback when tapped. initShopCell fills
 * the cell and stores the index and callback that onSelect later uses. For video-priced cells,
 * Update runs a five-second countdown on timeLabel while _isActiveTimeLabel is set, and taps are
 * ignored during it. setIsActiveVideo toggles the bgOff overlay and the flag that makes onSelect
 * show a popup instead of calling back.
 */
using UnityEngine;
using System;

public class ShopCellManager : MonoBehaviour
{
	public UISprite priceIcon;
	public UISprite icon;
	public UILabel amountLabel;
	public UILabel bonusLabel;
	public UILabel priceLabel;
	public UILabel timeLabel;
	public GameObject bgOff;

	private int _itemIndex = 0;
	private float _updateTime = 0;
	private bool _isActiveTimeLabel = false;
	private ShopManager.SHOP_PRICE_TYPE _priceType;
	private Action<int> _onSelect;
	private bool _isActiveVideo = true;

	void Update()
	{
		if(_priceType == ShopManager.SHOP_PRICE_TYPE.VIDEO)
		{
			if(_isActiveTimeLabel)
			{
				_updateTimeLabel();
			}
		}
	}

	private void _updateTimeLabel()
	{
		// Elapsed time is cut to whole seconds, so 2.7 s gives second = 2 and the label reads
		// "0:00:03".
		float time = Time.time - _updateTime;
		int second = (int)time;
		
		if(second >= 5)
		{
			_isActiveTimeLabel = false;
			timeLabel.enabled = false;
			// The overlay is cleared only when a video is ready; otherwise bgOff keeps whatever
			// state it had.
			if(GameData.getInstance().getIsReadyVideo())
			{
				bgOff.SetActive(false);
			}
		}
		else
		{
			// This branch only runs for second 0 to 4, so the remainder is 1 to 5 and always fits
			// the single-digit format.
			int reaminSecond = 5 - second;
			string timeText = "0:00:0" + reaminSecond.ToString();
			
			timeLabel.text = timeText;
		}
	}

	public void refreshTime()
	{
	}
	
	public void initShopCell(int itemIndex, ShopManager.SHOP_PRICE_TYPE priceType, string iconName, int amount, int bonus, string price, Action<int> onSelect)
	{
		_itemIndex = itemIndex;
		_priceType = priceType;
		// Every init starts with the overlay and countdown hidden; the video branch can show the
		// countdown again.
		bgOff.SetActive(false);
		timeLabel.enabled = false;
		if(priceType == ShopManager.SHOP_PRICE_TYPE.VIDEO)
		{
			priceLabel.enabled = false;
			priceIcon.enabled = false;
			// Changes the background sprite on this cell's own GameObject, not on the icon.
			gameObject.GetComponent<UISprite>().spriteName = "ui_shop_coin_bar_free";
			
			if(_isActiveTimeLabel)
			{
				_updateTimeLabel();
			}
		}
		else
		{
			priceIcon.enabled = true;
			priceLabel.enabled = true;
			priceIcon.spriteName = "ui_shop_price_text";
			priceLabel.text = price;
		}

		icon.spriteName = iconName;
		amountLabel.text = amount.ToString();
		bonusLabel.text = bonus.ToString(); 
		_onSelect = onSelect;
	}

	public void setIsActiveVideo(bool isActive)
	{
		// While the countdown runs, calls are ignored, so both the overlay and _isActiveVideo keep
		// their earlier values.
		if(_isActiveTimeLabel == false)
		{
			if(isActive)
			{
				bgOff.SetActive(false);
			}
			else 
			{
				bgOff.SetActive(true);
			}
			_isActiveVideo = isActive;
		}
	}



	public void onSelect()
	{
		if(_isActiveTimeLabel)
		{
			return;
		}
		// A video cell marked unavailable shows an OK popup in English, or in Korean for the
		// Korean language, and never reaches the callback.
		if(_priceType == ShopManager.SHOP_PRICE_TYPE.VIDEO
		   && _isActiveVideo == false)
		{
			string message = "No Ads.\nCharge tomorrow";
			if(LanguageManager.getInstance().languageType == LanguageManager.LANGUAGE_TYPE.KOREAN)
			{
				message = "금일 볼 수 있는 비디오 광고가\n모두 소진되었습니다.";
			}
			GameData.getInstance().getMainGame().showPopup(PopupManager.POPUP_TYPE.OK,message,null,null);
			return;
		}
		if(_onSelect != null)
		{
			// Passes back the index given to initShopCell.
			_onSelect(_itemIndex);
		}
	}
}
