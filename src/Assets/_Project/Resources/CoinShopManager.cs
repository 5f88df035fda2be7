/*
 * Runs a coin shop popup with two ways of getting coins. onSelectItem1 to onSelectItem3 start a
 * store purchase: they show a connect panel, store a refresh callback and the chosen id on
 * GameData, and pass the id to PluginManager. onSelectItem(int) exchanges gems for an entry of
 * _itemList after a yes/no popup. Enabling and disabling the object adds or removes COIN_SHOP in
 * GameData's popup list. initCoinShop sets the label and the close callback, and onSelectClose
 * runs that callback, refreshes the main UI and hides the shop.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CoinShopManager : MonoBehaviour
{
    public GameObject cellPrefab;
    public GameObject shopBg;
    public UILabel coinLabel;
    public UILabel gemLabel;

    /// <summary>
    /// Holds the chosen index between onSelectItem and _completeBuyCoin, because the popup callback
    /// takes no arguments.
    /// </summary>
    private int _selectedItemIndex;

    public class CoinShopItemInfo
    {
        private string _iconName;
        private int _price;
        private int _amount;
        private int _bonus;
        public string iconName { get { return _iconName; } }
        public int price { get { return _price; } }
        public int amount { get { return _amount; } }
        public int bonus { get { return _bonus; } }
        public CoinShopItemInfo(string iconName, int price, int amount, int bonus)
        {
            _iconName = iconName;
            _price = price;
            _amount = amount;
            _bonus = bonus;
        }
    }

    private List<CoinShopItemInfo> _itemList = new List<CoinShopItemInfo>();

    void Awake()
    {

    }

    void Start()
    {
    }

    /// <summary>
    /// Only the coin label is written, and gemLabel is left as it is.
    /// </summary>
    private void _updateGemCoinLabel()
    {
		coinLabel.text = GameData.getInstance().playData.coinCount.ToString();
    }

	private Action _closeCoinShop;

    public void initCoinShop(Action closeCoinShop = null)
    {
		_updateGemCoinLabel();
		_closeCoinShop = closeCoinShop;
    }

	void OnEnable()
	{
		// The Contains check keeps at most one COIN_SHOP entry, even when the object is enabled
		// more than once.
		if(!GameData.getInstance().popupTypeList.Contains(GameData.POPUP_TYPE.COIN_SHOP))
		{
			GameData.getInstance().popupTypeList.Add(GameData.POPUP_TYPE.COIN_SHOP);
		}
		
		Debug.Log("COIN SHOP POPUP ENABLE");
	}
	
	void OnDisable()
	{
		if(GameData.getInstance().popupTypeList.Contains(GameData.POPUP_TYPE.COIN_SHOP))
		{
			GameData.getInstance().popupTypeList.Remove(GameData.POPUP_TYPE.COIN_SHOP);
		}
		
		Debug.Log("COIN SHOP POPUP DISABLE");
	}
    private void _buyCoinItem(GameData.INAPP_ID inAppID)
    {
        GameData.getInstance().getMainGame().showConnectPanel("connect", -1.0f);

        // These are stored before buyItem is called. _completePurchaseItem only refreshes the
        // label and does not add coins itself.
        GameData.getInstance().completePurchaseItem = _completePurchaseItem;
        GameData.getInstance().selectedInAppID = inAppID;

        PluginManager.getInstance().buyItem(Convert.ToInt32(inAppID));
    }
    private void _completePurchaseItem()
    {
        _updateGemCoinLabel();
    }

    public void onSelectItem1()
    {
        _buyCoinItem(GameData.INAPP_ID.COIN_1);
    }
    public void onSelectItem2()
    {
        _buyCoinItem(GameData.INAPP_ID.COIN_2);
    }
    public void onSelectItem3()
    {
        _buyCoinItem(GameData.INAPP_ID.COIN_3);
    }

    public void onSelectItem(int itemIndex)
    {
        int price = _itemList[itemIndex].price;
        // The check uses >=, so a gemCount of 10 passes for a price of 10. A price of 11 opens the
        // gem shop instead, with the label refresh as its callback.
        if (GameData.getInstance().playData.gemCount >= price)
        {
            _selectedItemIndex = itemIndex;
			GameData.getInstance().getMainGame().showPopup(PopupManager.POPUP_TYPE.YESNO,LanguageManager.getInstance().getIsBuy(),_completeBuyCoin);
		}
		else
		{
            GameData.getInstance().getMainGame().showGemShop(_updateGemCoinLabel);
		}
	}

    private void _completeBuyCoin()
    {
		GameData.getInstance().getMainGame().playBuySound();
		// Reads the index saved by onSelectItem, so the coins added belong to the item chosen
		// last.
		int amount = _itemList[_selectedItemIndex].amount;
		GameData.getInstance().playData.coinCount += amount;
		GameData.getInstance().updateCoinCount();
		_updateGemCoinLabel();
    }
    public void onSelectClose()
    {
		if(_closeCoinShop != null)
		{
			_closeCoinShop();
		}
        // Refreshes the main UI's coin count on every close, whether or not anything was bought,
        // after the optional callback has run.
        GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().updateCoinCount();
        // Deactivating the object triggers OnDisable, which removes COIN_SHOP from the popup list.
        gameObject.SetActive(false);
    }
}
