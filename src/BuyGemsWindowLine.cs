/*
 * Fills one row of a gem price list from a Price and its pack key, and lets that row start a
 * purchase. A manager calls Init or Init_WP8 once on a fresh copy of the row. Both methods set the
 * text labels and may add "best value" or "most popular" badges built at runtime. AnimateBonus
 * later tweens the bonus percent between two values from the stored Price, and the total and
 * percent labels are redrawn at each step. The stored pack key is what on_button_buy sends to the
 * store.
 */
using UnityEngine;

public class BuyGemsWindowLine : MonoBehaviour
{
	public UILabel labelCoins;
	public UILabel labelPercent;
	public UILabel labelTotal;
	public UILabel labelCost;
	public UISprite spriteCoin;
	public UISprite spriteBg;
	
	public UIButton buttonBuy;
	
	/// <summary>
	/// Dictionary key of the pack. It is set by Init or Init_WP8 and passed to the store on
	/// purchase.
	/// </summary>
	private string pack_name;
	private Price price = null;
	private int coins;
	
	public void Init(Price price, string pack_name)
	{				
		this.price = price;
		this.pack_name = pack_name;
		labelCoins.text = to_triade_string(price.count);
		labelPercent.text = price.GetPercentText(false);
		labelTotal.text = "=        " + to_triade_string(price.GetTotal(false));
		// The price manager's sufix string is placed before the cost, not after it.
		labelCost.text = GameConfData.Instance.m_priceManager.sufix + price.cost;

		if (price.isBestValue)
			SetBestValue();

		if(price.isMostPopular)
			SetMostPopular();
	}

	public void Init_WP8(Price price, string pack_name)
	{
		this.price = price;
		this.pack_name = pack_name;
		labelCoins.text = to_triade_string(price.count);
		labelPercent.text = price.GetPercentText(false);
		labelTotal.text = "=        " + to_triade_string(price.GetTotal(false));
		labelCost.text = GameConfData.Instance.m_priceManager.sufix + price.cost;
		
		// Same as Init, except that a store-formatted price for this pack key, when one exists,
		// replaces the locally built cost text.
		if(OpenIABSlots.formatted_prices.ContainsKey(pack_name))
		{
			labelCost.text = OpenIABSlots.formatted_prices[pack_name];
		}
		
		if (price.isBestValue)
			SetBestValue();
		
		if(price.isMostPopular)
			SetMostPopular();
	}

	public void AnimateBonus()
	{
		coins = price.count;
		int start = price.GetPercent(false);
		int end = price.GetPercent(true);
		// One-second integer tween from GetPercent(false) to GetPercent(true). The receiver and
		// method name send each value to UpdateCoinsAndBonusPercentLabel, so Init must have set
		// price first.
		TweenValueInt twn = TweenValueInt.Begin(gameObject, 1f, start, end);
		twn.eventReceiver = gameObject;
		twn.target = transform;
		twn.functionName = "UpdateCoinsAndBonusPercentLabel";
	}

	void UpdateCoinsAndBonusPercentLabel(int value)
	{	
		// Total is count plus value percent of count, truncated: count 1000 at value 25 gives 1000
		// + (int)(10 * 25) = 1250, shown with "+25%".
		labelTotal.text = "=       " + to_triade_string(price.count + (int)((price.count/100.0f) * value));
		labelPercent.text = "+" + value.ToString() + "%";
	}
	
	public void SetMostPopular()
	{
		spriteBg.spriteName = "win_tab_pur";
		
		spriteBg.transform.localScale = new Vector3(1000f, 60f, 1f);
		spriteBg.transform.localPosition = new Vector3(-34, 0, 0);
		
		// Each badge call adds new widgets under the row, so it relies on a fresh row. If both
		// flags are set, both badges are built at the same positions.
		UISprite sprite = NGUITools.AddWidget<UISprite>(gameObject, int.MaxValue);
		sprite.transform.localPosition = new Vector3(-548, 10, 0f);
		sprite.depth = 3;
		sprite.atlas = spriteCoin.atlas;
		sprite.spriteName = "star_v";
		sprite.MakePixelPerfect();
		
		UILabel bestLabel = NGUITools.AddWidget<UILabel>(gameObject, int.MaxValue);
		bestLabel.transform.localPosition = new Vector3(-465, 12, 0f);
		bestLabel.transform.localScale = new Vector3(32f, 32f, 1f);
		bestLabel.depth = 4;
		bestLabel.font = labelCoins.font;
		bestLabel.text = "MOST";
		bestLabel.effectStyle = UILabel.Effect.Outline;
		
		UILabel popularLabel = NGUITools.AddWidget<UILabel>(gameObject, int.MaxValue);
		popularLabel.transform.localPosition = new Vector3(-465, -12, 0f);
		popularLabel.transform.localScale = new Vector3(32f, 32f, 1f);
		popularLabel.depth = 4;
		popularLabel.font = labelCoins.font;
		popularLabel.text = "POPULAR";
		popularLabel.effectStyle = UILabel.Effect.Outline;

	}
	
	public void SetBestValue()
	{
		spriteBg.spriteName = "win_tab_red";

		spriteBg.transform.localScale = new Vector3(1000f, 60f, 1f);
		spriteBg.transform.localPosition = new Vector3(-34, 0, 0);
		
		UISprite sprite = NGUITools.AddWidget<UISprite>(gameObject, int.MaxValue);
		sprite.transform.localPosition = new Vector3(-548, 10, 0f);
		sprite.depth = 3;
		sprite.atlas = spriteCoin.atlas;
		sprite.spriteName = "star_v";
		sprite.MakePixelPerfect();
		
		UILabel bestLabel = NGUITools.AddWidget<UILabel>(gameObject, int.MaxValue);
		bestLabel.transform.localPosition = new Vector3(-465, 12, 0f);
		bestLabel.transform.localScale = new Vector3(32f, 32f, 1f);
		bestLabel.depth = 4;
		bestLabel.font = labelCoins.font;
		bestLabel.text = "BEST";
		bestLabel.effectStyle = UILabel.Effect.Outline;
		
		UILabel bestLabel2 = NGUITools.AddWidget<UILabel>(gameObject, int.MaxValue);
		bestLabel2.transform.localPosition = new Vector3(-465, -12, 0f);
		bestLabel2.transform.localScale = new Vector3(32f, 32f, 1f);
		bestLabel2.depth = 4;
		bestLabel2.font = labelCoins.font;
		bestLabel2.text = "VALUE";
		bestLabel2.effectStyle = UILabel.Effect.Outline;

	}
	
	string to_triade_string(int coins)
	{
		// Right-aligns to 12 characters with group separators and no decimals, so 1500 becomes
		// "1,500" after seven spaces. The separator follows the current culture, and longer
		// numbers are not cut.
		return string.Format("{0,12:N0}", coins);		
	}

	void on_button_buy()
	{
		OpenIABSlots.purchaseProduct(pack_name);
	}
}
