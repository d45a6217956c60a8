/*
 * Shows the player's extra scatter, wild and bonus counts. All three are refreshed from the player
 * on every Player.onExtraMarksCountChanged event between Start and OnDestroy. OnUpdatePrices
 * copies store-formatted prices into the price label that matches each product key.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

[Obfuscation(Exclude = true)]
public class ExtraMarkCountWndController : MonoBehaviour
{
	public event System.EventHandler m_OnUpdatePrices;

	public UILabel labelScatterCount;
	public UILabel labelWildCount;
	public UILabel labelBonusCount;

	[SerializeField]
	private UILabel[] m_Prices;

	Dictionary<string, UILabel> m_ProductLabel = new Dictionary<string, UILabel>();

	int GetIndexByProduct(string product)
	{
		// Checks run in this order, so a key containing both "scatter" and "wild" maps to 2. Keys
		// containing "bonus_x" get -1 and are skipped, as are keys that match nothing. m_Prices
		// must hold bonus, wild and scatter labels at 0, 1 and 2.
		if(product.Contains("scatter"))
			return 2;
		if(product.Contains("wild"))
			return 1;
		if(product.Contains("bonus") && !product.Contains("bonus_x"))
			return 0;
		return -1;
	}

	IEnumerator InitPrices()
	{
		yield return 0;
	}

	void OnUpdatePrices(object sender, System.EventArgs e)
	{
		foreach(KeyValuePair<string, string> pair in OpenIABSlots.formatted_prices)
		{
			int index = GetIndexByProduct(pair.Key);
			if(index != -1)
			{
				m_Prices[index].text = pair.Value;
			}
		}
	}

	void Awake ()
	{
	}
	
	void Start()
	{
		Player.onExtraMarksCountChanged += UpdateLabels;
		// UpdateLabels ignores its arguments; this call just fills the labels once before any
		// event arrives.
		UpdateLabels(EExtraMarkType.mark, 0);
	}
	
	void UpdateLabels(EExtraMarkType markType, int count)
	{
		labelScatterCount.text = World.player.get_extra_scatter_count().ToString();
		labelWildCount.text = World.player.get_extra_wild_count().ToString();
		labelBonusCount.text = World.player.get_extra_bonus_count().ToString();
	}

	void OnDestroy()
	{
		Player.onExtraMarksCountChanged -= UpdateLabels;
	}
}
