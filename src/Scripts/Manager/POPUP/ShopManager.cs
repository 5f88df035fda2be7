/*
 * Builds the start-dash ticket shop: Awake fills a four-row item table and spawns one cell per row
 * under shopBg, and each cell reports clicks back through onSelectItem. Row 0 is paid for by
 * watching a rewarded video, and rows 1 to 3 by in-app purchase through PluginManager. Both paths
 * end by showing GameData's dash ticket count in itemLabel. While the popup is enabled,
 * POPUP_TYPE.SHOP stays registered in GameData's popupTypeList.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ShopManager : MonoBehaviour 
{
	/// <summary>
	/// Read-only row description: price is display text, not a number, and bonus is passed to the
	/// cell unchanged.
	/// </summary>
	public class ShopItemInfo
	{
		private string _iconName;
		private string _price;
		private int _amount;
		private int _bonus;
		
		public ShopItemInfo(string iconName,string price,int amount,int bonus)
		{
			_iconName = iconName;
			_price = price;
			_amount = amount;
			_bonus = bonus;
		}
		
		public string iconName
		{
			get
			{
				return _iconName;
			}
		}
		
		public string price
		{
			get
			{
				return _price;
			}
		}
		
		public int amount
		{
			get
			{
				return _amount;
			}
		}
		
		public int bonus
		{
			get
			{
				return _bonus;
			}
		}
	}
	
	public enum SHOP_ITEM_TYPE
	{
		START_DASH
	}
	
	public enum SHOP_PRICE_TYPE
	{
		GEM,
		VIDEO
	}
	
	private List<ShopItemInfo> _itemList = new List<ShopItemInfo>();
	
	private List<GameObject> _cellList = new List<GameObject>();
	public GameObject cellPrefab;
	public GameObject shopBg;
	public GameObject itemBg;
	public UILabel itemLabel;
	
	private SHOP_ITEM_TYPE _itemType;
	private Action _closeShop;
	
	void Awake()
	{
		// Row 0 is the video reward, and its amount of 3 is what _completeVideoAds adds. Rows 1 to
		// 3 take their amounts from GameData.
		_itemList.Add(new ShopItemInfo("ui_shop_dash1","0",3,0));
		_itemList.Add(new ShopItemInfo("ui_shop_dash2","1.99",GameData.getInstance().ITEM_DASH_TICKET_1,0));
		_itemList.Add(new ShopItemInfo("ui_shop_dash3","4.99",GameData.getInstance().ITEM_DASH_TICKET_2,20));
		_itemList.Add(new ShopItemInfo("ui_shop_dash4","9.99",GameData.getInstance().ITEM_DASH_TICKET_3,50));
		itemBg.GetComponent<UISprite>().spriteName = "ui_shop_bar_dash";

		for(int i = 0; i < _itemList.Count; i++)
		{
			ShopItemInfo item = _itemList[i];
			
			GameObject cell = Instantiate(cellPrefab) as GameObject;
			cell.transform.parent = shopBg.transform;
			cell.transform.localScale = new Vector3(1f,1f,1f);
			// Rows stack downward 45 units apart from y = 50, so rows 0 to 3 land at 50, 5, -40
			// and -85.
			cell.transform.localPosition = new Vector3(0,50 - 45 * i,0);

			SHOP_PRICE_TYPE priceType = SHOP_PRICE_TYPE.GEM;
			// Only the first row is priced by video, matching the index-0 video branch in
			// onSelectItem.
			if(i == 0)
			{
				priceType = SHOP_PRICE_TYPE.VIDEO;
			}

			cell.GetComponent<ShopCellManager>().initShopCell(i, priceType,item.iconName,item.amount,item.bonus,item.price,onSelectItem);
			_cellList.Add(cell);
		}

		_cellList[0].GetComponent<ShopCellManager>().refreshTime();
	}
	
	void Start () 
	{
	}
	
	
	void OnEnable()
	{
		// Adds the entry only if it is absent, so OnDisable's single Remove clears it.
		if(GameData.getInstance().popupTypeList.Contains(GameData.POPUP_TYPE.SHOP))
		{
			
		}
		else
		{
			GameData.getInstance().popupTypeList.Add(GameData.POPUP_TYPE.SHOP);
		}
		Debug.Log("SHOP POPUP ENABLE");
	}
	
	void OnDisable()
	{
		if(GameData.getInstance().popupTypeList.Contains(GameData.POPUP_TYPE.SHOP))
		{
			GameData.getInstance().popupTypeList.Remove(GameData.POPUP_TYPE.SHOP);
		}

		Debug.Log("SHOP POPUP DISABLE");
	}

	public void initShop(SHOP_ITEM_TYPE itemType, Action closeShop)
	{
		_itemType = itemType;
		_closeShop = closeShop;

		_updateItemLabel();

	}

	private void _checkVideo()
	{
		if(GameData.getInstance().getIsReadyVideo())
		{
			_cellList[0].GetComponent<ShopCellManager>().setIsActiveVideo(true);
		}
		else 
		{
			_cellList[0].GetComponent<ShopCellManager>().setIsActiveVideo(false);
		}
	}

	/// <summary>
	/// A ready video resets both counters, logs the ad view and plays with _completeVideoAds as the
	/// result callback. Otherwise only every third failing call shows anything: the connect count
	/// resets, the no-fill count rises and a connect panel is shown that hands back to
	/// _completeConnectVideoAds.
	/// </summary>
	private void _showVideoAds()
	{
		if(GameData.getInstance().getIsReadyVideo())
		{
			GameData.getInstance().playData.videoConnectCount = 0;
			GameData.getInstance().playData.videoNoFillCount = 0;
			
			AnalyticsManager.getInstance().sendFirebase(	AnalyticsManager.ANALYTICS_CATEGORY.ads,    							    
			                                            AnalyticsManager.ANALYTICS_ACTION.video,							    
			                                            AnalyticsManager.ANALYTICS_LABEL.ticket_shop);
			AnalyticsManager.getInstance().sendGoogleAnalytics(	AnalyticsManager.ANALYTICS_CATEGORY.ads,    							    
			                                                   AnalyticsManager.ANALYTICS_ACTION.video,							    
			                                                   AnalyticsManager.ANALYTICS_LABEL.ticket_shop);
			
			GameData.getInstance().showVideoAds(_completeVideoAds);
			
		}
		else
		{
			GameData.getInstance().playData.videoConnectCount ++;
			if(GameData.getInstance().playData.videoConnectCount == 3)
			{
				GameData.getInstance().playData.videoConnectCount = 0;
				GameData.getInstance().playData.videoNoFillCount ++;
				
				string loadingMassage = LanguageManager.getInstance().getLoadingVideoAds();
				GameData.getInstance().getMainGame().showConnectPanel(loadingMassage,2,_completeConnectVideoAds);
			}
		}
	}

	/// <summary>
	/// Stops retrying once the no-fill count is exactly 2 by turning off the video on row 0.
	/// Otherwise it calls _showVideoAds again, which counts another failed attempt.
	/// </summary>
	private void _completeConnectVideoAds()
	{
		if(GameData.getInstance().playData.videoNoFillCount == 2)
		{
			_cellList[0].GetComponent<ShopCellManager>().setIsActiveVideo(false);
		}
		else
		{
			_showVideoAds();
		}
	}
	
	public void onSelectItem(int index)
	{
		if(SHOP_ITEM_TYPE.START_DASH == _itemType)
		{
			if(index == 0)
			{
				_showVideoAds();
			}
			else
			{
				// Index 1, and any index other than 2 or 3, falls through to DASH_TICKET_1.
				GameData.INAPP_ID inAppID = GameData.INAPP_ID.DASH_TICKET_1;
				if(index == 2)
				{
					inAppID = GameData.INAPP_ID.DASH_TICKET_2;
				}
				else if(index == 3)
				{
					inAppID = GameData.INAPP_ID.DASH_TICKET_3;
				}
				GameData.getInstance().getMainGame().showConnectPanel("connect",-1,null);
				// The completion callback and the selected ID are set on GameData before buyItem
				// is called. The plugin receives the enum's integer value.
				GameData.getInstance().completePurchaseItem = _completePurchaseItem;
				GameData.getInstance().selectedInAppID = inAppID;
				PluginManager.getInstance().buyItem(Convert.ToInt32(inAppID));
			}
		}
	}
	
	private void _completePurchaseItem()
	{
		_updateItemLabel();
	}
	
	private void _updateItemLabel()
	{
		if(SHOP_ITEM_TYPE.START_DASH == _itemType)
		{
			itemLabel.text = GameData.getInstance().playData.dashTicket.ToString();
		}
	}
	
	private void _completeVideoAds(bool isComplete)
	{
		if(isComplete)
		{
			GameData.getInstance().getMainGame().playBuySound();
			// A completed video grants row 0's amount, then stores the new total in SaveData and
			// saves it. An incomplete video grants nothing, but row 0 is still refreshed.
			GameData.getInstance().playData.dashTicket += _itemList[0].amount;
			_updateItemLabel();
			SaveData.getInstance().setData(SaveData.SAVE_DATA.DASH_TICKET,GameData.getInstance().playData.dashTicket.ToString());
			SaveData.getInstance().updateSaveData();
		}

		_cellList[0].GetComponent<ShopCellManager>().refreshTime();
	}

	/// <summary>
	/// The close callback runs before deactivation, and deactivating triggers OnDisable, which
	/// drops SHOP from popupTypeList.
	/// </summary>
	public void onSelectClose()
	{
		if(_closeShop != null)
		{
			_closeShop();
		}
		gameObject.SetActive(false);
	}
}
