/*
 * Sells coin bundles through the OpenIAB plugin from a single instance that persists across
 * scenes. Awake maps five Coin names to store SKUs and builds the product list, Start initializes
 * the plugin, and OnEnable attaches the plugin's event handlers. Once billing is reported
 * supported, the inventory is queried. Any coin purchase still in it is consumed and credited, and
 * store titles, descriptions and prices are copied into products for the getters. Purchase starts
 * a buy only when initialized, supported and idle. processingPayment then stays set until a
 * consume, failure or unparsable-SKU callback clears it, and OnBuy reports results.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using OnePF;

/// <summary>
/// Class that handle all billing operations.
/// </summary>
public class IAPManager : Singleton<IAPManager>
{
    #region Params
    
    #region Enum
    
    public enum SKU_Item
    {
	    None,
        Coin1,
        Coin2,
        Coin3,
        Coin4,
        Coin5
    }
    
    public enum DataType
    {
	    price,
	    description,
	    name
    }

    #endregion
    
    #region Constants
	    
	    public const string SKU_COIN1 = "sku_coins_bundle1";
	    public const string SKU_COIN2 = "sku_coins_bundle2";
	    public const string SKU_COIN3 = "sku_coins_bundle3";
	    public const string SKU_COIN4 = "sku_coins_bundle4";
	    public const string SKU_COIN5 = "sku_coins_bundle5";
    	    
    #endregion
    
    #region Fields

	    /// <summary>
	    /// MappingItems appends one entry per Coin item, in enum order, after any entries set in
	    /// the inspector. The getters index straight into this list.
	    /// </summary>
	    [SerializeField]
	    private List<Product> products = new List<Product> ();	    
    	    
	    private bool isInitialized = false;
	    private bool isSupported = false;
	    /// <summary>
	    /// Blocks further Purchase calls until a consume callback, a purchase failure, or an SKU
	    /// that parses to None clears it.
	    /// </summary>
	    private bool processingPayment = false;
	    /// <summary>
	    /// True after a successful inventory query, false after a failed one. QueryInventoryBool
	    /// exposes it read-only.
	    /// </summary>
	    private bool queryInventoryBool=false;
	    private AudioClip audioClip;
    	    
    	    
	    /// <summary>
	    /// The item last handled by the success path; it is also what OnPurchaseFailedEvent
	    /// reports.
	    /// </summary>
	    private SKU_Item processedItem = SKU_Item.None;
    	    
    #endregion
    #endregion

    #region Events
	    // event types
	    public delegate void Buy (SKU_Item item, bool success, string error = "");
	    /// <summary>
	    /// Buy passes an empty error on success; failures pass the plugin's message.
	    /// </summary>
	    public delegate void UpdateData (DataType type, SKU_Item item, string value);
    
	    //buy
	    public static event Buy OnBuy;
    
	    public bool  QueryInventoryBool {
		    get {
			    return queryInventoryBool;
		    }
		    
	    }

    #endregion
    //*------------------------------------------------------------------------------------------------------------
    
    #region Methods

    #region Monobehaviour
	private void Awake()
	{
		// Cleared before Init runs in Start, so Purchase is refused until the plugin is set up.
		isInitialized = false;
		// The first instance registers itself and survives scene loads; any later copy destroys
		// its own GameObject.
		if (InstanceIsNull ())
		{
        	Instance = this;
        	DontDestroyOnLoad(gameObject);
        	MappingItems();
        }
        else
        {
        	Destroy(gameObject);
        }	   
	}
	
	
    
	void Start()
	{
    	// Start runs after this object's Awake, so SKU mapping is done before OpenIAB.init.
    	InitAvailableItems();
    	Init();
	}

	#endregion
	
    #region Buy

    /// <summary>
    /// The enum name, such as "Coin1", is the SKU handed to the plugin; MappingItems ties it to the
    /// real store ids.
    /// </summary>
    public void Purchase (SKU_Item item)
    {
        if (!isInitialized)
        {
            Debug.Log ("Plugin not initialized");
            return;
        }

        if (!isSupported)
        {
	        Debug.Log ("Billing not supported");
	        return;	        
        }
        
        if (processingPayment)
        {
            Debug.Log ("Processing payment");
            return;
        }

        // Set before calling the plugin so repeat taps during the store dialog are rejected.
        processingPayment = true;
        Debug.Log ("Buying " + item);
        OpenIAB.purchaseProduct (item.ToString ());
        Debug.Log ("After Buying " + item);
    }

    #region Callbacks

    /// <summary>
    /// Queries only the five coin SKUs. The answer arrives in OnQueryInventorySucceededEvent or
    /// OnQueryInventoryFailedEvent.
    /// </summary>
    private void OnBillingSupportedEvent ()
    {
        isSupported = true;

	    //queryInventory 

        OpenIAB.queryInventory (new[]{	            
	            SKU_Item.Coin1.ToString (),
	            SKU_Item.Coin2.ToString (),
	            SKU_Item.Coin3.ToString (),
	            SKU_Item.Coin4.ToString (),
	            SKU_Item.Coin5.ToString ()
        });

        Debug.Log ("billingSupportedEvent");
    }

    private void OnBillingNotSupportedEvent (string error)
    {
        isSupported = false;
        Debug.Log ("Billing not supported: " + error);
    }
    
    private void OnQueryInventorySucceededEvent (Inventory inventory)
    {
	    Debug.Log ("queryInventorySucceededEvent: " + inventory);
	    queryInventoryBool=true;
	    

	    // Each purchase still held in the inventory goes through the normal success path, so it is
	    // consumed and credited now. A null inventory leaves product data unfilled.
	    if (inventory != null)
	    {
		    Purchase purchase = inventory.GetPurchase(SKU_Item.Coin1.ToString ());
		    if(purchase!=null)
		    {	
				OnPurchaseSucceededEvent(purchase);
			}
		    // Store data is copied after every check, whether or not a purchase was found.
		    StartCoroutine(GetStoreItemData(SKU_Item.Coin1,inventory));
			    
		    purchase = inventory.GetPurchase(SKU_Item.Coin2.ToString ());
		    if(purchase!=null)
		    {
			    OnPurchaseSucceededEvent(purchase);
			}
		    StartCoroutine(GetStoreItemData(SKU_Item.Coin2,inventory));
		    
		    purchase = inventory.GetPurchase(SKU_Item.Coin3.ToString ());
		    if(purchase!=null)
		    {
			    OnPurchaseSucceededEvent(purchase);
			}
		    StartCoroutine(GetStoreItemData(SKU_Item.Coin3,inventory));
		    
		    purchase = inventory.GetPurchase(SKU_Item.Coin4.ToString ());
		    if(purchase!=null)
		    {
			    OnPurchaseSucceededEvent(purchase);
			}
		    StartCoroutine(GetStoreItemData(SKU_Item.Coin4,inventory));
		    
		    purchase = inventory.GetPurchase(SKU_Item.Coin5.ToString ());
		    if(purchase!=null)
		    {
			    OnPurchaseSucceededEvent(purchase);
			}
		    StartCoroutine(GetStoreItemData(SKU_Item.Coin5,inventory));

	    }
    }

    private void OnQueryInventoryFailedEvent (string error)
    {
	    queryInventoryBool=false;
	    Debug.Log ("queryInventoryFailedEvent: " + error);
    }

    private void OnPurchaseSucceededEvent (Purchase purchase)
    {
        Debug.Log ("purchaseSucceededEvent: " + purchase);
	    SKU_Item item=SKU_Item.None;	   
	    try
	    {
		    // Case-insensitive parse of the store SKU back to the enum. On an exception, item
		    // stays None.
		    item=(SKU_Item)Enum.Parse(typeof(SKU_Item), purchase.Sku,true);
	    }
	    catch(Exception ex)
	    {
		    Debug.Log("Error in parsing enum"+ex);
	    }
	    
	    switch (item)
        {
	        
	        // None credits nothing and only releases the payment lock.
	        case SKU_Item.None:
		        processingPayment=false;
		        break;
            // Each bundle consumes the purchase so it can be bought again, then credits base coins
            // plus RankBonus. The lock stays set until a consume callback.
            case SKU_Item.Coin1:
				OpenIAB.consumeProduct(purchase);
				AddCoin(600+RankBonus(1));
	            break;
	        case SKU_Item.Coin2:
		        OpenIAB.consumeProduct(purchase);
		        AddCoin(1200+RankBonus(2));
		        break;
			case SKU_Item.Coin3:
				OpenIAB.consumeProduct(purchase);
				AddCoin(2000+RankBonus(3));
				break;
	        case SKU_Item.Coin4:
		        OpenIAB.consumeProduct(purchase);
		        AddCoin(6000+RankBonus(4));
		        break;
	        case SKU_Item.Coin5:
		        OpenIAB.consumeProduct(purchase);
		        AddCoin(12000+RankBonus(5));
		        break;
			default:
				throw new ArgumentOutOfRangeException ();

        }
	    // OnBuy is raised with success true for every item that reaches here, None included.
	    processedItem = item;

		if (OnBuy != null) {
			OnBuy.Invoke (processedItem, true);
		}
    }

    /// <summary>
    /// Reports processedItem, which holds the last success-path item or None, then resets it and
    /// releases the lock.
    /// </summary>
    private void OnPurchaseFailedEvent (int errorCode, string errorMessage)
    {
        Debug.Log ("purchaseFailedEvent: " + errorMessage);
	    
		if( OnBuy != null )
		{
			OnBuy.Invoke(processedItem, false, errorMessage);
		}

	    processedItem = SKU_Item.None;
	    processingPayment = false;
    }

    /// <summary>
    /// Both consume outcomes release the payment lock.
    /// </summary>
    private void OnConsumePurchaseSucceededEvent (Purchase purchase)
    {
        Debug.Log ("consumePurchaseSucceededEvent: " + purchase);
	    processingPayment = false;
    }

    private void OnConsumePurchaseFailedEvent (string error)
    {
        Debug.Log ("consumePurchaseFailedEvent: " + error);
        processingPayment = false;
    }
    
    
    #endregion
    
    #endregion
    #region Helpers

    //Check if purchased offers exists and update customization
    private void CheckInventoryStatusRifleSkin (Inventory inventory, SKU_Item item, CustomizationSettings.RifleSkin skin)
    {
        // If the inventory holds a purchase for item, the skin is unlocked in
        // CustomizationSettings. The item's store data is then copied either way.
        Purchase RifleW = inventory.GetPurchase (item.ToString ());
        if (RifleW != null)
        {
			Singleton<CustomizationSettings>.Instance.UpdateAvaiableSkins(skin);
        }
	    StartCoroutine(GetStoreItemData(item,inventory));
    }

    private void CheckInventoryStatusRifle (Inventory inventory, SKU_Item item, CustomizationSettings.RifleType rifle)
    {
        // Like the skin check, but it unlocks a rifle type and copies no store data.
        Purchase RifleW = inventory.GetPurchase (item.ToString ());
        if (RifleW != null)
        {
            Singleton<CustomizationSettings>.Instance.UpdateAvaiableRifle(rifle);
        }
    }

    private void BuyRifleSkin (CustomizationSettings.RifleSkin skin)
    {
		// Hands the skin to CustomizationSettings, then releases the payment lock.
		Singleton<CustomizationSettings>.Instance.BuyRifleSkin(skin);
	    processingPayment = false;
    }

    private void BuyRifle ()
    {
        Singleton<CustomizationSettings>.Instance.BuyRifle(CustomizationSettings.RifleType.RifleWinchester);
        processingPayment = false;
    }

    private void BuyHeadStart ()
    {
    }

	private void AddAmmo (int amount)
    {
        // A missing "extraBullets" key reads as 0, so the first grant stores exactly amount.
        PlayerPrefs.SetInt ("extraBullets", PlayerPrefs.GetInt ("extraBullets") + amount);
    }
    private void AddCoin (int amount)
    {
        // A missing "goldCoins" key reads as 0, so the first credit stores exactly amount.
        PlayerPrefs.SetInt ("goldCoins", PlayerPrefs.GetInt ("goldCoins")+ amount);
    }
    
    private int RankBonus(int bundle)
    {
    	// The multiplier is 1 plus four rank flags. With mediumLevel and proLevel at 1, it is 3,
    	// so bundle 2 yields 120 × 3 = 360 and Coin2 credits 1200 + 360 = 1560.
    	int multiplier=1+
		    PlayerPrefs.GetInt ("mediumLevel")+PlayerPrefs.GetInt ("proLevel")+
		    PlayerPrefs.GetInt ("proplusLevel")+PlayerPrefs.GetInt ("masterLevel");
	    switch (bundle)
	    {
		    case 1:
			    return 60*multiplier;
		    case 2:
			    return 120*multiplier;
		    case 3:
			    return 200*multiplier;
		    case 4:
			    return 600*multiplier;
		    case 5:
			    return 1200*multiplier;		    	
		    // Bundles outside 1 to 5 get no bonus.
		    default:
			    return 0;
	    }
    }
    
    private IEnumerator GetStoreItemData (SKU_Item item,Inventory inventory)
    {
	    Debug.Log("number of available products "+products.Count);
	    // All work happens before the first yield, so StartCoroutine finishes it within the
	    // caller's call. An item not in the list maps to index 0.
	    int index = FindProduct(item);
	    products[index].desc=inventory.GetSkuDetails(item.ToString()).Description;
		products[index].price=inventory.GetSkuDetails(item.ToString()).Price;
		products[index].title=inventory.GetSkuDetails(item.ToString()).Title;
	    
		yield break;
    }

	/// <summary>
	/// index is a position in products, not an enum value. With an empty inspector list, Coin1 sits
	/// at 0 and Coin5 at 4.
	/// </summary>
	public string GetPrice(int index)
	{
		return products[index].price;
	}
	
	public string GetTitle(int index)
	{
		return products[index].title;
	}
	
	public string GetDescription(int index)
	{
		return products[index].desc;
	}
	
	//find index of given SKU Item
	public int FindProduct(SKU_Item item)
	{
		// Linear scan where the first match wins. A missing item returns 0, the same as the first
		// entry.
		for(int i=0;i<products.Count;i++)
		{
			if(products[i].item==item)
			{
				return i;
			}
		}
		return 0;
	}

	private void Init()
	{		
		Options opt = new Options ();
	    // The plugin's own inventory check at setup is turned off; OnBillingSupportedEvent queries
	    // the inventory instead.
	    opt.checkInventory = false;
	    opt.verifyMode = OptionsVerifyMode.VERIFY_SKIP;
	    OpenIAB.init (opt);
		// Set right after init without waiting for a callback. Purchase also needs isSupported,
		// which only the billing-supported event sets.
		isInitialized = true;
	}
	
	private void OnApplicationQuit()
	{
		Debug.Log("uninitialized IAB Plugin");
		// Unbinds the plugin's billing service when the application quits.
		OpenIAB.unbindService ();
	}
	
	private void MappingItems()
	{
		// Awake clears isInitialized just before calling this, so the mapping runs there.
		if (isInitialized)
		    return;
		

		var product = new Product ();
		product = new Product();
		product.item=SKU_Item.Coin1;
		products.Add(product);
		
		// Each enum name maps to the same store SKU on the Google, iOS and WP8 stores.
		OpenIAB.mapSku(SKU_Item.Coin1.ToString(),OpenIAB_Android.STORE_GOOGLE,SKU_COIN1);
		OpenIAB.mapSku(SKU_Item.Coin1.ToString(),OpenIAB_iOS.STORE,SKU_COIN1);
		OpenIAB.mapSku(SKU_Item.Coin1.ToString(),OpenIAB_WP8.STORE,SKU_COIN1);
		
		product = new Product();
		product.item=SKU_Item.Coin2;
		products.Add(product);
		
		OpenIAB.mapSku(SKU_Item.Coin2.ToString(),OpenIAB_Android.STORE_GOOGLE,SKU_COIN2);
		OpenIAB.mapSku(SKU_Item.Coin2.ToString(),OpenIAB_iOS.STORE,SKU_COIN2);
		OpenIAB.mapSku(SKU_Item.Coin2.ToString(),OpenIAB_WP8.STORE,SKU_COIN2);
		
		product = new Product();
		product.item=SKU_Item.Coin3;
		products.Add(product);
		
		OpenIAB.mapSku(SKU_Item.Coin3.ToString(),OpenIAB_Android.STORE_GOOGLE,SKU_COIN3);
		OpenIAB.mapSku(SKU_Item.Coin3.ToString(),OpenIAB_iOS.STORE,SKU_COIN3);
		OpenIAB.mapSku(SKU_Item.Coin3.ToString(),OpenIAB_WP8.STORE,SKU_COIN3);
		
		product = new Product();
		product.item=SKU_Item.Coin4;
		products.Add(product);
		
		OpenIAB.mapSku(SKU_Item.Coin4.ToString(),OpenIAB_Android.STORE_GOOGLE,SKU_COIN4);
		OpenIAB.mapSku(SKU_Item.Coin4.ToString(),OpenIAB_iOS.STORE,SKU_COIN4);
		OpenIAB.mapSku(SKU_Item.Coin4.ToString(),OpenIAB_WP8.STORE,SKU_COIN4);
		
		product = new Product();
		product.item=SKU_Item.Coin5;
		products.Add(product);
		
		OpenIAB.mapSku(SKU_Item.Coin5.ToString(),OpenIAB_Android.STORE_GOOGLE,SKU_COIN5);
		OpenIAB.mapSku(SKU_Item.Coin5.ToString(),OpenIAB_iOS.STORE,SKU_COIN5);
		OpenIAB.mapSku(SKU_Item.Coin5.ToString(),OpenIAB_WP8.STORE,SKU_COIN5);

	}

	private void InitAvailableItems()
	{

	}
    #endregion
    #endregion

    #region Unity Events

    private void OnEnable()
    {
        // Handlers are attached here and removed in OnDisable, so a disabled manager receives no
        // plugin callbacks.
        OpenIABEventManager.billingSupportedEvent += OnBillingSupportedEvent;
        OpenIABEventManager.billingNotSupportedEvent += OnBillingNotSupportedEvent;
        OpenIABEventManager.queryInventorySucceededEvent += OnQueryInventorySucceededEvent;
		OpenIABEventManager.queryInventoryFailedEvent += OnQueryInventoryFailedEvent;        
		OpenIABEventManager.purchaseSucceededEvent += OnPurchaseSucceededEvent;
        OpenIABEventManager.purchaseFailedEvent += OnPurchaseFailedEvent;
        OpenIABEventManager.consumePurchaseSucceededEvent += OnConsumePurchaseSucceededEvent;
        OpenIABEventManager.consumePurchaseFailedEvent += OnConsumePurchaseFailedEvent;
    }

    private void OnDisable()
    {
        OpenIABEventManager.billingSupportedEvent -= OnBillingSupportedEvent;
        OpenIABEventManager.billingNotSupportedEvent -= OnBillingNotSupportedEvent;
        OpenIABEventManager.queryInventorySucceededEvent -= OnQueryInventorySucceededEvent;
        OpenIABEventManager.queryInventoryFailedEvent -= OnQueryInventoryFailedEvent;
        OpenIABEventManager.purchaseSucceededEvent -= OnPurchaseSucceededEvent;
        OpenIABEventManager.purchaseFailedEvent -= OnPurchaseFailedEvent;
        OpenIABEventManager.consumePurchaseSucceededEvent -= OnConsumePurchaseSucceededEvent;
        OpenIABEventManager.consumePurchaseFailedEvent -= OnConsumePurchaseFailedEvent;
    }

    #endregion
	
	#region class definition
	
	/// <summary>
	/// Holds one item's store strings. Serializable lets the products list appear in the inspector.
	/// </summary>
	[Serializable]
	public class Product
	{
		public SKU_Item item;
		public string title;
		public string desc;
		public string price;
	}

	#endregion
	//*-------------------------------------------------------------------------------------------------------------
}
