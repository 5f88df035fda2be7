/*
 * Holds a three-row ticket price table that Awake builds: 20, 60 and 150 dash items at 1.99, 4.99
 * and 9.99, each with no bonus. The list is public, so other components can read it once Awake has
 * run.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TicketShopManager : MonoBehaviour 
{
	/// <summary>
	/// Same row shape as ShopManager.ShopItemInfo: an icon sprite name, display price text, an
	/// amount and a bonus.
	/// </summary>
	public class TicketShopItemInfo
	{
		private string _iconName;
		private string _price;
		private int _amount;
		private int _bonus;
		
		public TicketShopItemInfo(string iconName,string price,int amount,int bonus)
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
	
	public enum TICKET_TYPE
	{
		DASH
	}
	
	public List<TicketShopItemInfo> _itemList = new List<TicketShopItemInfo>();
	
	public GameObject cellPrefab;
	public GameObject shopBg;
	public UILabel coinLabel;

	private Action _closeTicketShop;
	
	void Awake()
	{
		_itemList.Add(new TicketShopItemInfo("ui_dash_item1","1.99",20,0));
		_itemList.Add(new TicketShopItemInfo("ui_dash_item2","4.99",60,0));
		_itemList.Add(new TicketShopItemInfo("ui_dash_item3","9.99",150,0));
	}
	
	void Start () 
	{
	}
}
