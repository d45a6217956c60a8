/*
 * Gem shop window. It works like the coin shop without tabs: Start hides the template line,
 * subscribes InitCosts to Player.onPurchase and builds one row per entry of the gems price
 * dictionary. OnWindowShow can play the wheel purchase bonus, and each row animates its bonus when
 * that ends. OnDestroy removes the subscription.
 */
using UnityEngine;
using System.Collections.Generic;

public class Window_BuyGems : WindowBase
{
	public UIGrid gridCosts;
	public Transform blankLine;

	[SerializeField]
	private BuyGemsWindowLine[] lines;

	public UILabel labelBonusType;
	public UILabel labelBonusPercent;
	public Transform wheelBonus;


    public override EGameWindow GetWindowType()
    {
        return EGameWindow.wnd_add_gems;
    }

    internal override bool CanShowBanner()
    {
        return true;
    }	
		
	void Start()
	{
		// The template is moved out of gridCosts so the inactive-inclusive search in InitCosts
		// does not destroy it.
		blankLine.parent = transform;
		blankLine.gameObject.SetActive(false);
		
		Player.onPurchase += InitCosts;
		
		// The sku argument is ignored, so an empty string is enough for the first build.
		InitCosts(string.Empty);
	}
	
	public override void OnWindowShow()
	{
		base.OnWindowShow();
		if( World.player.get_wheel_purchase_bonus() > 0 )
		{
			// Toggling wheelBonus off and on restarts it. With a bonus of 20 the label shows
			// "+20%".
			wheelBonus.gameObject.SetActive(false);
			wheelBonus.gameObject.SetActive(true);

			labelBonusPercent.text = "+" + World.player.get_wheel_purchase_bonus().ToString() + "%";

			TweenScale tween = TweenScale.Begin(wheelBonus.gameObject, 0.2f , Vector3.one );
			tween.method = UITweener.Method.EaseIn;
			tween.eventReceiver = gameObject;
			tween.callWhenFinished = "OnShowWheelBonusFinished";
			SoundManager.PlayFX("cash");
		}

	}

	void OnShowWheelBonusFinished()
	{
		BuyGemsWindowLine [] lines = gridCosts.gameObject.GetComponentsInChildren<BuyGemsWindowLine>( true );
		
		for(int i = 0; i < lines.Length; ++i)
		{
			BuyGemsWindowLine scrLine = lines[ i ].GetComponent<BuyGemsWindowLine>();
			scrLine.AnimateBonus();
		}
	
	}
	
	void InitCosts( string sku )
	{
		BuyGemsWindowLine [] temps = gridCosts.gameObject.GetComponentsInChildren<BuyGemsWindowLine>( true );
		
		for(int i = 0; i < temps.Length; ++i)
		{
				// Rows are deactivated at once because Destroy removes them only at the end of the
				// frame.
				temps[i].gameObject.SetActive(false);

			Destroy( temps[ i ].gameObject );
		}
		
		Dictionary<string, Price> priceList = World.priceManager.GetPriceByType( Price.EPriceType.gems );
        int n = 0;
		
		foreach(KeyValuePair<string,Price> kvp in priceList)
		{
			GameObject Line = GameObject.Instantiate( blankLine.gameObject );
			Line.SetActive( true );
			Line.transform.parent = gridCosts.transform;
			Line.transform.localScale = Vector3.one;
			Line.transform.localPosition = Vector3.zero;
			// Row names count down: the first entry gets "price_20", and the third gets
			// "price_18".
			Line.name = "price_" + (20-n).ToString().PadLeft(2,'0');
			
			BuyGemsWindowLine scrLine = Line.GetComponent<BuyGemsWindowLine>();
			
			scrLine.Init( kvp.Value , kvp.Key );

			n++;
		}

        gridCosts.repositionNow = true;
    }

    /// <summary>
    /// WP8 Only
    /// </summary>
    void InitCosts_WP8()
    {
        // Builds the rows through Init_WP8, and clears the inspector-assigned lines instead of
        // searching the grid.
        for (int i = 0; i < lines.Length; ++i)
        {
            lines[i].gameObject.SetActive(false);

            Destroy(lines[i].gameObject);
        }

        Dictionary<string, Price> priceList = World.priceManager.GetPriceByType(Price.EPriceType.gems);
        int n = 0;
        foreach (KeyValuePair<string, Price> kvp in priceList)
        {
            GameObject Line = GameObject.Instantiate(blankLine.gameObject);
            Line.SetActive(true);
            Line.transform.parent = gridCosts.transform;
            Line.transform.localScale = Vector3.one;
            Line.transform.localPosition = Vector3.zero;
            Line.name = "price_" + (20 - n).ToString().PadLeft(2, '0');

            BuyGemsWindowLine scrLine = Line.GetComponent<BuyGemsWindowLine>();
            scrLine.Init_WP8(kvp.Value, kvp.Key);
            n++;
        }

        gridCosts.repositionNow = true;
    }

	void OnDestroy()
	{
		// The static event would otherwise keep a reference to this destroyed window.
		Player.onPurchase -= InitCosts;
	}	

}
