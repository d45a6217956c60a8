/*
 * Connects the game to in-app billing through the OpenIAB plugin. Awake publishes the component as
 * a static instance, and Start maps each SKU of the configured price list to the Google store
 * before initialising billing with the key from GameConfData. A successful purchase is applied to
 * the player, turns ads off and is then consumed; most other plugin handlers only log when debug
 * output is on. On quit, the class raises m_QuitEvent with a notification text and the next bonus
 * time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using OnePF;
using UnityEngine;

[Obfuscation(Exclude = true)]
public class OpenIABSlots : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; OnBuyEvent reports through it.
    /// </summary>
    public static OpenIABSlots instance;

    private const string STORE_CUSTOM = "store";
    private const string SKU = "bonus";

    private string pk = string.Empty;
    /// <summary>
    /// Prefixed to each SKU's store id in Start; it is empty, so store ids equal the SKUs.
    /// </summary>
    static string prefix = string.Empty;
    public static bool debug = false;

	/// <summary>
	/// Of the hook fields below, this class itself invokes only m_QuitEvent and
	/// m_OnReportProductFulfillment.
	/// </summary>
	public System.Action<string> m_PurchaseProduct;

	public Action m_MarketplaceReviewTaskShow;

	public EventHandler m_QuitEvent;

    public EventHandler m_RequestBonusTimer;

	public EventHandler m_OpenUrl;

	public EventHandler m_OnReportProductFulfillment;

	public DictionaryDelegate m_ListFormattedPrices;

	public EventHandler m_OnShowedGame;

	public bool IsBetaVersion = false;

    static internal Dictionary<string, string> formatted_prices = new Dictionary<string, string>();

    private void OnApplicationQuit()
    {
		// The "&bonus_coins" replacement below runs only when the localized text is non-empty.
		string message = Localization.Get("lbl_notif");
		
		if( !string.IsNullOrEmpty( message ) )
		{
            if (World.player != null)
            {
                // The placeholder becomes the bonus amount, doubled while
                // get_if_double_bonuses_expire returns false. For example, 100 bonus coins shows
                // as 200.
                message = message.Replace("&bonus_coins", World.player.get_if_double_bonuses_expire() ? World.player.get_bonus_coins().ToString() : (World.player.get_bonus_coins()*2).ToString());
            }
		}

        // The next bonus time travels in EventTimerData, while the message goes as the sender
        // argument.
        DateTime time = World.player.get_next_bonus_time();

		EventTimerData data = new EventTimerData();
		data.m_Time = time;

		if( m_QuitEvent != null )
			m_QuitEvent(message, data);
	}


    internal static IEnumerator InitPrices(EventHandler m_OnUpdatePrices)
    {
        yield return 0;
    }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Each handler added here is removed in OnDisable, so a disabled or destroyed component gets
    /// no plugin callbacks.
    /// </summary>
    void OnEnable()
    {
        // Listen to all events for illustration purposes
        OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
        OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
        OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
        OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
        OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
    }

    void OnDisable()
    {
        OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
        OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
        OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
        OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
        OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
        OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;		
    }

    void Start()
	{
		//set platform store and pk
        pk = GameConfData.Instance.m_Public_key;
		// Only the Google store is mapped and keyed.
		string market = OpenIAB_Android.STORE_GOOGLE;

		foreach(var price in GameConfData.Instance.m_priceManager.price)
		{     
			// Ties each price-list key to its store id for the Google market.
			OpenIAB.mapSku (price.Key, market, prefix + price.Key);    
		}
		
		// Inventory is not queried at init. Store discovery waits up to 10 s and inventory checks
		// up to 20 s, and the store is chosen by installer first, then best fit.
		var options = new Options{checkInventoryTimeoutMs = 20000, discoveryTimeoutMs = 10000, 
			checkInventory = false, verifyMode = OptionsVerifyMode.VERIFY_ONLY_KNOWN, storeKeys = new Dictionary<string, string>{{OpenIAB_Android.STORE_GOOGLE, pk}}, storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT};
		OpenIAB.init(options);
	}

    [Obfuscation(Exclude = true)]
    static public void purchaseProduct(string sku)
    {
        if (Utils.debug)
        {
            Debug.Log("-----------------------" + sku);
        }

        // The result arrives later through purchaseSucceededEvent or a failure event; the payload
        // is left empty.
        OpenIAB.purchaseProduct(sku, string.Empty);
    }

    void purchaseFailedEvent(int errorCode, string errorMessage)
    {
        if (Utils.debug)
        {
            Debug.Log("purchaseFailedEvent: " + errorMessage);   
        }
    }

    [Obfuscation(Exclude = true)]
    void billingSupportedEvent()
    {
        if (Utils.debug)
        {
            Debug.Log("billingSupportedEvent");
        }
    }

    [Obfuscation(Exclude = true)]
    void billingNotSupportedEvent(string error)
    {
        if (Utils.debug)
        {
            Debug.Log("billingNotSupportedEvent: " + error);
        }
    }

    Inventory _inventory;

    [Obfuscation(Exclude = true)]
    void queryInventorySucceededEvent(Inventory inventory)
    {
        Debug.Log("queryInventorySucceededEvent: " + inventory);
		if(inventory != null)
		{
            Debug.Log(inventory.ToString());
			
			// Keeps the latest inventory; a null result leaves the previous one in place.
			_inventory = inventory;
		}
    }

    [Obfuscation(Exclude = true)]
    void queryInventoryFailedEvent(string error)
    {
        if (Utils.debug)
        {
            Debug.Log("queryInventoryFailedEvent: " + error);
        }
    }

    static void addPurchase (string sku)
    {
        // Any purchase turns ads off, whichever SKU was bought, through a PlayerPrefs flag.
        World.SetBool("disable ads", true);

        World.player.buy(sku);
    }

    void OnBuyEvent()
    {
        // Reports through the static instance, passing null for both sender and args.
        if(instance != null) 
		{
			if( instance.m_OnReportProductFulfillment != null ) 
				instance.m_OnReportProductFulfillment( null, null );
		}
    }

    [Obfuscation(Exclude = true)]
    void purchaseSucceededEvent(Purchase purchase)
    {
		if(purchase != null)
		{
			// The goods are granted before consuming, and consuming lets the same SKU be bought
			// again.
			addPurchase(purchase.Sku);

			OpenIAB.consumeProduct(purchase);
		}
    }

    [Obfuscation(Exclude = true)]
    void purchaseFailedEvent(string error)
    {
        if (Utils.debug)
        {
            Debug.Log("purchaseFailedEvent: " + error);
        }

    }

    [Obfuscation(Exclude = true)]
    void consumePurchaseSucceededEvent(Purchase purchase)
    {
        if (Utils.debug)
        {
            Debug.Log("consumePurchaseSucceededEvent: " + purchase);
        }
    }

    [Obfuscation(Exclude = true)]
    void consumePurchaseFailedEvent(string error)
    {
        if (Utils.debug)
        {
            Debug.Log("consumePurchaseFailedEvent: " + error);
        }
    }

    void OnDestroy()
    {
        // Releases the billing service binding when this object is destroyed.
        OpenIAB.unbindService();
    }
}
