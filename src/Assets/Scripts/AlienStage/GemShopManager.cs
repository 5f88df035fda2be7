/*
 * Runs the gem shop popup. It holds three gem packs, shows the player's coin and gem counts, and
 * lays out one cell per pack. When a pack is picked, it starts a purchase. Awake fills the pack
 * list before Start reads it to build the cells. OnEnable and OnDisable keep GEM_SHOP in the
 * shared popup type list while the object is active, and onSelectClose runs the stored callback
 * before hiding the popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class GemShopManager : MonoBehaviour
{
    /// <summary>
    /// Read-only data for one pack: icon sprite name, price text, gem amount and bonus, all fixed
    /// at construction.
    /// </summary>
    public class GemShopItemInfo {
        private string _iconName;
        private string _price;
        private int _amount;
        private int _bonus;

        public GemShopItemInfo(string iconName, string price, int amount, int bonus) {
            _iconName = iconName;
            _price = price;
            _amount = amount;
            _bonus = bonus;
        }

        public string iconName {
            get {
                return _iconName;
            }
        }

        public string price {
            get {
                return _price;
            }
        }

        public int amount {
            get {
                return _amount;
            }
        }

        public int bonus {
            get {
                return _bonus;
            }
        }
    }

    public GameObject cellPrefab;
    public GameObject shopBg;

    public GameObject inAppObj;
    public UILabel coinLabel;
    public UILabel gemLabel;

    private List<GemShopItemInfo> _itemList = new List<GemShopItemInfo>();

    private System.Action _closeGemShop;


    /// <summary>
    /// The order of the list sets each cell's row in Start.
    /// </summary>
    void Awake() {
        _itemList.Add(new GemShopItemInfo("ui_shop_gem1", "1.99", 1500, 0));
        _itemList.Add(new GemShopItemInfo("ui_shop_gem2", "4.99", 3700, 10));
        _itemList.Add(new GemShopItemInfo("ui_shop_gem3", "9.99", 9900, 20));
    }

	// Use this for initialization
	void Start () {
        coinLabel.text = GameData.getInstance().playData.coinCount.ToString();
        gemLabel.text = GameData.getInstance().playData.gemCount.ToString();

        for(int i = 0 ; i < _itemList.Count ; i++) {
            GemShopItemInfo itemInfo = _itemList[i];
            
            // Create Cell
            GameObject cell = Instantiate(cellPrefab) as GameObject;

            // Parenting first makes the scale and position below relative to shopBg.
            cell.transform.parent = shopBg.transform;
            cell.transform.localScale = new Vector3(1f, 1f, 1f);
            // Rows step down 43 units from y 27, so i = 0, 1 and 2 give 27, -16 and -59.
            cell.transform.localPosition = new Vector3(0f, 27f-(43f*i), 0f);
        }
	}

    /// <summary>
    /// Calling this again replaces the earlier callback, and null is allowed because onSelectClose
    /// checks for it.
    /// </summary>
    public void initGemShop(System.Action closeGemShop = null) {
        _closeGemShop = closeGemShop;
    }

    void OnEnable() {
        // The Contains check stops a repeated enable from adding a second GEM_SHOP entry.
        if(!GameData.getInstance().popupTypeList.Contains(GameData.POPUP_TYPE.GEM_SHOP)) {
            GameData.getInstance().popupTypeList.Add(GameData.POPUP_TYPE.GEM_SHOP);
        }
        
        Debug.Log("GEM SHOP POPUP ENABLE");
    }

    void OnDisable() {
        if(GameData.getInstance().popupTypeList.Contains(GameData.POPUP_TYPE.GEM_SHOP)) {
            GameData.getInstance().popupTypeList.Remove(GameData.POPUP_TYPE.GEM_SHOP);
        }
        
        Debug.Log("GEM SHOP POPUP DISABLE");
    }
    
    /// <summary>
    /// Index 0 and 1 pick the item 1 and item 2 IDs, and any other value, negatives included, falls
    /// to item 3. The connect panel is shown before buyItem, and the raw index is stored by enum
    /// cast.
    /// </summary>
    public void onSelectItem(int itemIndex) {
        string purchaseID = string.Empty;
        if(itemIndex == 0) {
            purchaseID = GameData.getInstance().INAPP_ITEM1_ID;
        } else if(itemIndex == 1){
            purchaseID = GameData.getInstance().INAPP_ITEM2_ID;
        } else {
            purchaseID = GameData.getInstance().INAPP_ITEM3_ID;
        }

        GameData.getInstance().getMainGame().showConnectPanel("connect",-1, null);
        
        GameData.getInstance().selectedInAppID = (GameData.INAPP_ID)itemIndex;
        PluginManager.getInstance().buyItem(itemIndex);
    }

    /// <summary>
    /// Deactivating at the end triggers OnDisable, which removes GEM_SHOP from the popup list after
    /// the callback and gem count refresh.
    /// </summary>
    public void onSelectClose() {
        if(_closeGemShop != null) {
            _closeGemShop();
        }
        
        GameData.getInstance().getMainGame().getMainUI(GameData.MAIN_UI.MAIN).GetComponent<MainUIManager>().updateGemCount();
        gameObject.SetActive(false);
    }
}
