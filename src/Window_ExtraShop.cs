/*
 * Shop for extra scatter, wild and bonus marks. Start subscribes UpdateLabels to
 * Player.onExtraMarksCountChanged and fills the three count labels from the player; OnDestroy
 * unsubscribes. The buy methods pass fixed product ids to OpenIABSlots.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Window_ExtraShop : WindowBase
{

	public UILabel labelScatterCount;
	
	public UILabel labelWildCount;
	
	public UILabel labelBonusCount;

	[SerializeField]
	private UILabel[] m_Prices;

	private Dictionary<string, UILabel> m_ProductLabel = new Dictionary<string, UILabel>();

    public override EGameWindow GetWindowType()
    {
        return EGameWindow.wnd_shop;
    }

    internal override bool CanShowBanner()
    {
        return true;
    }	
	
	/// <summary>
	/// Checks run in order, so an id containing both "scatter" and "wild" maps to 2. "bonus_x5"
	/// gives -1, and "bonus" gives 0.
	/// </summary>
	int GetIndexByProduct( string product )
	{
		if( product.Contains( "scatter") )
			return 2;
		else if( product.Contains( "wild"))
			return 1;
		else if( product.Contains( "bonus") && !product.Contains( "bonus_x") )
			return 0;
		else
			return -1;
				
	}
	
	IEnumerator InitPrices()
	{
		yield return 0;
	}
	
	
	void OnUpdatePrices( object sender , EventArgs e )
	{
		// Each formatted price whose key maps to an index goes into m_Prices at that index; other
		// keys are skipped.
		foreach(KeyValuePair<string , string > kvp in OpenIABSlots.formatted_prices)
		{
			int index = GetIndexByProduct( kvp.Key );
			if( index != -1)
				m_Prices[ index ].text = kvp.Value;
		}
	}
	
	
	void Start()
	{
		Player.onExtraMarksCountChanged+=UpdateLabels;
        // UpdateLabels reads all three counts from the player, so these arguments are never used.
        UpdateLabels(EExtraMarkType.mark , 0);
	}
	
	void UpdateLabels( EExtraMarkType markType , int count )
	{
		labelScatterCount.text = World.player.get_extra_scatter_count().ToString();
        labelWildCount.text = World.player.get_extra_wild_count().ToString();
        labelBonusCount.text = World.player.get_extra_bonus_count().ToString();
		
	}

    void buy_wild()
    {
        OpenIABSlots.purchaseProduct("wild");
    }

    void buy_bonus()
    {
        OpenIABSlots.purchaseProduct("bonus");
    }

    void buy_scatter()
    {
        OpenIABSlots.purchaseProduct("scatter");
    }

    void OnDestroy()
    {
		Player.onExtraMarksCountChanged-=UpdateLabels;
    }
}
