/*
 * Coin shop window with a coins tab and a boosters tab. Start runs the timer views, sets up the
 * watch-video button and builds the coin price rows. It also subscribes InitCosts to
 * Player.onPurchase, so the rows are rebuilt after a purchase; OnDestroy removes that
 * subscription. Each row is a clone of blankLine placed in gridCosts, one per entry of the coins
 * price dictionary. Switching tabs changes the boosters panel depth and toggles colliders so that
 * the front tab takes the clicks. Buy buttons pass product ids to OpenIABSlots.purchaseProduct.
 */
using UnityEngine;
using System.Collections.Generic;

public class Window_BuyCoins : WindowBase
{
    public UIGrid gridCosts;
    public Transform blankLine;

    /// <summary>
    /// Rows set in the inspector. InitCosts_WP8 destroys these rather than searching the grid for
    /// rows.
    /// </summary>
    [SerializeField]
    private BuyWindowLine[] lines;

    public UILabel labelBonusType;
    public UILabel labelBonusPercent;
    public Transform wheelBonus;

	public UIPanel BoostersTab;
    public UIPanel CoinsTab;
	public UIButton tripleLevelBtn;
	public UIButton doubleEarningsBtn;
	public UIButton doubleBonusesBtn;
	public UIButton watchForVideoBtn;
	public TimerView [] timerViews;
	
    /// <summary>
    /// Product id bought by on_button_buy. OnWindowShow clears it, so nothing is bought until it is
    /// set again.
    /// </summary>
    public string pack_name = string.Empty;
    public override EGameWindow GetWindowType()
    {
        return EGameWindow.wnd_add_found;
    }

    internal override bool CanShowBanner()
    {
        return true;
    }    
        
    
	void Start()
	{
		foreach(TimerView timer in timerViews)
		{
			timer.Start();
		}
		
		// The watch-video button is clickable only while AdsManager reports that a video is
		// available.
		if(AdsManager.Instance.isWatchForVideo)
		{
		    watchForVideoBtn.GetComponent<BoxCollider>().enabled = true;
		    watchForVideoBtn.SetState(UIButtonColor.State.Normal, true);
		}
		else
		{
			watchForVideoBtn.GetComponent<BoxCollider>().enabled = false;
			watchForVideoBtn.SetState(UIButtonColor.State.Disabled, true);
		}
		
        // The template is moved out of gridCosts. The grid search in InitCosts includes inactive
        // children, so a template left inside would be destroyed along with the old rows.
        blankLine.parent = transform;
        blankLine.gameObject.SetActive(false);
        Player.onPurchase += InitCosts;
        // First build. The sku argument is not read by InitCosts, so an empty string works.
        InitCosts(string.Empty);
	}
	
	public void tripleLevel()
	{
		OpenIABSlots.purchaseProduct("triple_level_bonus");
	}
	
	public void doubleEarnings()
	{
		OpenIABSlots.purchaseProduct("double_earnings");
	}
	
	public void doubleBonuses()
	{
		OpenIABSlots.purchaseProduct("double_bonuses");
	}
	
	public void goToBoostersTab()
    {
        // This depth of 53, against 51 in goToCoinsTab, decides which panel draws in front.
        BoostersTab.depth = 53;
        disableAllColliders(CoinsTab.transform);

        // Each booster button gets its collider and Normal state when the matching player check
        // returns true. Otherwise its collider is turned off and the button is shown as Disabled.
        if (World.player.get_if_triple_level_bonus_expire())
        {
            tripleLevelBtn.GetComponent<BoxCollider>().enabled = true;
            tripleLevelBtn.SetState(UIButtonColor.State.Normal, true);
        }
        else
        {
            tripleLevelBtn.GetComponent<BoxCollider>().enabled = false;
            tripleLevelBtn.SetState(UIButtonColor.State.Disabled, true);
        }

        if (World.player.get_if_double_bonuses_expire())
        {
            doubleBonusesBtn.GetComponent<BoxCollider>().enabled = true;
            doubleBonusesBtn.SetState(UIButtonColor.State.Normal, true);
        }
        else
        {
            doubleBonusesBtn.GetComponent<BoxCollider>().enabled = false;
            doubleBonusesBtn.SetState(UIButtonColor.State.Disabled, false);
        }

        if (World.player.get_if_double_earnings_expire())
        {
            doubleEarningsBtn.GetComponent<BoxCollider>().enabled = true;
            doubleEarningsBtn.SetState(UIButtonColor.State.Normal, true);
        }
        else
        {
            doubleEarningsBtn.GetComponent<BoxCollider>().enabled = false;
            doubleEarningsBtn.SetState(UIButtonColor.State.Disabled, false);
        }
    }

    public void goToCoinsTab()
    {
        BoostersTab.depth = 51;
        disableAllColliders(BoostersTab.transform);
        // The watch-video button is set again afterwards. If it sits under CoinsTab, the blanket
        // enable would otherwise make it clickable even with no video.
        enableAllColliders(CoinsTab.transform);
        if (AdsManager.Instance.isWatchForVideo)
        {
            watchForVideoBtn.GetComponent<BoxCollider>().enabled = true;
            watchForVideoBtn.SetState(UIButtonColor.State.Normal, true);
        }
        else
        {
            watchForVideoBtn.GetComponent<BoxCollider>().enabled = false;
            watchForVideoBtn.SetState(UIButtonColor.State.Disabled, true);
        }
    }

    public void WatchForCoins()
    {
        AdsManager.ShowRewardedVideo();
    }

    /// <summary>
    /// Walks every descendant depth-first. A child tagged "Tab" keeps its own collider, but its
    /// children are still visited and switched off.
    /// </summary>
    void disableAllColliders(Transform tab)
    {
        foreach (Transform child in tab)
        {
            if (child.GetComponent<Collider>() && child.tag != "Tab")
            {
                child.GetComponent<Collider>().enabled = false;
            }
            if (child.childCount > 0)
            {
                disableAllColliders(child);
            }
        }
    }

    /// <summary>
    /// Mirror of disableAllColliders, with the same "Tab" exception and the same full recursion.
    /// </summary>
    void enableAllColliders(Transform tab)
    {
        foreach (Transform child in tab)
        {
            if (child.GetComponent<Collider>() && child.tag != "Tab")
            {
                child.GetComponent<Collider>().enabled = true;
            }
            if (child.childCount > 0)
            {
                enableAllColliders(child);
            }
        }
    }

    public override void OnWindowShow()
    {
        base.OnWindowShow();

        // Deactivating and then reactivating wheelBonus restarts it. A bonus of 15 shows "+15%",
        // and when the 0.2 s scale tween ends, OnShowWheelBonusFinished is called by name.
        if (World.player.get_wheel_purchase_bonus() > 0)
        {
            wheelBonus.gameObject.SetActive(false);
            wheelBonus.gameObject.SetActive(true);

            labelBonusPercent.text = "+" + World.player.get_wheel_purchase_bonus().ToString() + "%";
            TweenScale tween = TweenScale.Begin(wheelBonus.gameObject, 0.2f, Vector3.one);
            tween.method = UITweener.Method.EaseIn;
            tween.eventReceiver = gameObject;
            tween.callWhenFinished = "OnShowWheelBonusFinished";
            SoundManager.PlayFX("cash");
        }
        pack_name = string.Empty;
    }
    
    void OnShowWheelBonusFinished()
    {
        // The search includes inactive rows, so every row in the grid animates its bonus.
        BuyWindowLine[] lines = gridCosts.gameObject.GetComponentsInChildren<BuyWindowLine>(true);

        for (int i = 0; i < lines.Length; ++i)
        {
            BuyWindowLine scrLine = lines[i].GetComponent<BuyWindowLine>();
            scrLine.AnimateBonus();
        }
    }

    void InitCosts(string sku)
    {
        // Old rows are deactivated before Destroy because Destroy takes effect only at the end of
        // the frame. Until then the rows would still show.
        BuyWindowLine[] temps = gridCosts.gameObject.GetComponentsInChildren<BuyWindowLine>(true);

        for (int i = 0; i < temps.Length; ++i)
        {
                temps[i].gameObject.SetActive(false);

            Destroy(temps[i].gameObject);
        }

        Dictionary<string, Price> priceList = World.priceManager.GetPriceByType(Price.EPriceType.coins);
        int n = 0;

        foreach (KeyValuePair<string, Price> kvp in priceList)
        {
            GameObject Line = GameObject.Instantiate(blankLine.gameObject);
            Line.SetActive(true);
            Line.transform.parent = gridCosts.transform;
            Line.transform.localScale = Vector3.one;
            Line.transform.localPosition = Vector3.zero;
            // Names count down as rows are added: n=0 gives "price_20", and n=11 gives "price_09"
            // after PadLeft.
            Line.name = "price_" + (20 - n).ToString().PadLeft(2, '0');

            BuyWindowLine scrLine = Line.GetComponent<BuyWindowLine>();
            scrLine.Init(kvp.Value, kvp.Key);
            n++;
        }

        // The grid lays out the new rows in its next update.
        gridCosts.repositionNow = true;
    }

    /// <summary>
    /// WP8 Only
    /// </summary>
    void InitCosts_WP8()
    {
        // Same build as InitCosts, except that it clears the inspector-assigned lines and sets
        // each row up through Init_WP8.
        Debug.Log("======================== lines.Length " + lines.Length + " " + OpenIABSlots.formatted_prices.Count);
        for (int i = 0; i < lines.Length; ++i)
        {
            lines[i].gameObject.SetActive(false);

			Destroy(lines[i].gameObject);
        }

        Dictionary<string, Price> priceList = World.priceManager.GetPriceByType(Price.EPriceType.coins);
        int n = 0;
        foreach (KeyValuePair<string, Price> kvp in priceList)
        {
            GameObject Line = GameObject.Instantiate(blankLine.gameObject);
            Line.SetActive(true);
            Line.transform.parent = gridCosts.transform;
            Line.transform.localScale = Vector3.one;
            Line.transform.localPosition = Vector3.zero;
            Line.name = "price_" + (20 - n).ToString().PadLeft(2, '0');

            BuyWindowLine scrLine = Line.GetComponent<BuyWindowLine>();
            scrLine.Init_WP8(kvp.Value, kvp.Key);
            n++;
        }

        gridCosts.repositionNow = true;
    }

    public void on_button_buy()
    {
        // An empty pack_name means nothing is selected, so no purchase starts.
        if (pack_name.Length == 0)
            return;

        OpenIABSlots.purchaseProduct(pack_name);
    }

    void OnDestroy()
    {
        // Player.onPurchase is reached through the type, so a missing unsubscribe would keep
        // calling InitCosts on a destroyed window.
        Player.onPurchase -= InitCosts;
    }
}
