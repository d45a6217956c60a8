/*
 * Fills one row of a coin price list from a Price and its pack key. Init or Init_WP8 sets the
 * labels and may restyle the row with a badge built at runtime. AnimateBonus tweens the bonus
 * percent and redraws the total and percent labels. on_select_purchase records the row's pack key
 * on the open buy-coins window instead of buying directly.
 */
using UnityEngine;

public class BuyWindowLine : MonoBehaviour
{
	public UILabel labelCoins;
	public UILabel labelPercent;
	public UILabel labelTotal;
	public UILabel labelCost;
	public UISprite spriteCoin;
	public UISprite spriteBg;
	public UISprite PercentBg;

	private string pack_name;
	private Price price = null;
	private int coins;
	
	public void Init(Price price, string pack_name)
	{				
		this.price = price;
		this.pack_name = pack_name;
		labelCoins.text = to_triade_string(price.count);
		labelPercent.text = price.GetPercentText(false);
		labelTotal.text = "=     " + to_triade_string(price.GetTotal(false));
		labelCost.text = GameConfData.Instance.m_priceManager.sufix + price.cost;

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
		// One-second tween from GetPercent(false) to GetPercent(true). The receiver and method
		// name route each value to UpdateCoinsAndBonusPercentLabel, so price must already be set
		// by Init.
		TweenValueInt twn = TweenValueInt.Begin(gameObject, 1f, start, end);
		twn.eventReceiver = gameObject;
		twn.target = transform;
		twn.functionName = "UpdateCoinsAndBonusPercentLabel";
	}
	
	void UpdateCoinsAndBonusPercentLabel(int value)
	{		
		// Adds value percent of count, truncated: count 250 at value 10 gives 250 + (int)(2.5 *
		// 10) = 275, and the percent label reads "+10%".
		labelTotal.text = "=      " + to_triade_string(price.count + (int)((price.count/100.0f) * value));
		labelPercent.text = "+" + value.ToString() + "%";
	}
	
	public void Init_WP8(Price price, string pack_name)
	{
		this.price = price;
		this.pack_name = pack_name;
		labelCoins.text = to_triade_string(price.count);
		labelPercent.text = price.GetPercentText(false);
		labelTotal.text = "=       " + to_triade_string(price.GetTotal(false));
		labelCost.text = GameConfData.Instance.m_priceManager.sufix + price.cost;
		
		// A store-formatted price for this pack key, when present, replaces the cost built from
		// sufix and cost.
		if(OpenIABSlots.formatted_prices.ContainsKey(pack_name))
		{
			labelCost.text = OpenIABSlots.formatted_prices[pack_name];
		}
		
		if (price.isBestValue)
			SetBestValue();
		
		if(price.isMostPopular)
			SetMostPopular();
	}

	public void SetMostPopular()
	{		
		// Both badge methods resize the sliced background to 724 by 63, tint the percent backing,
		// and add a badge sprite plus two labels at x 351; they differ only in label text. Each
		// call adds widgets, so a row with both flags gets two badges stacked in one place.
		spriteBg.spriteName = "best_price_bar";
		spriteBg.type = UIBasicSprite.Type.Sliced;
		spriteBg.width = 724;
		spriteBg.height = 63;
		
		spriteBg.transform.localPosition = new Vector3(-99, 0, 0);
		
		PercentBg.color = new Color32 (255, 114, 114, 255);
		
		UISprite sprite = NGUITools.AddWidget<UISprite>(gameObject, int.MaxValue);
		sprite.transform.localPosition = new Vector3(351, 0, 0);
		sprite.depth = 5;
		sprite.atlas = spriteCoin.atlas;
		sprite.spriteName = "best_price_bar";
		sprite.type = UIBasicSprite.Type.Sliced;
		sprite.width = 144;
		sprite.height = 64;
		

		// Two labels with the same text are stacked: the one at depth 6 carries a dark offset
		// shadow, and the one at depth 7 above it carries the outline and gradient. The text
		// therefore shows both effects.
		UILabel label = NGUITools.AddWidget<UILabel>(gameObject, int.MaxValue);
		label.transform.localPosition = new Vector3(351, 0, 0);
		label.depth = 6;
		label.trueTypeFont = this.labelCost.trueTypeFont;
		label.fontSize = 26;
		label.text = "MOST\nPOPULAR";
		label.effectStyle = UILabel.Effect.Shadow;
		label.effectColor = new Color(0,0,0,0.67f);
		label.effectDistance = new Vector2(-1,4);
		
		UILabel label2 = NGUITools.AddWidget<UILabel>(gameObject, int.MaxValue);
		label2.transform.localPosition = new Vector3(351, 0, 0);
		label2.depth = 7;
		label2.trueTypeFont = this.labelCost.trueTypeFont;
		label2.fontSize = 26;
		label2.text = "MOST\nPOPULAR";
		label2.effectStyle = UILabel.Effect.Outline;
		label2.effectDistance = new Vector2(1,1);
		label2.effectColor = new Color32(89, 1, 18, 255);
		label2.applyGradient = true;
		label2.gradientBottom = new Color32(145, 180, 196, 255);
		
	}
	
	
	public void SetBestValue()
	{
		spriteBg.spriteName = "best_price_bar";
		spriteBg.type = UIBasicSprite.Type.Sliced;
		spriteBg.width = 724;
		spriteBg.height = 63;
		spriteBg.transform.localPosition = new Vector3(-99, 0, 0);

		PercentBg.color = new Color32 (255, 114, 114, 255);
		
		UISprite sprite = NGUITools.AddWidget<UISprite>(gameObject, int.MaxValue);
		sprite.transform.localPosition = new Vector3(351, 0, 0);
		sprite.depth = 5;
		sprite.atlas = spriteCoin.atlas;
		sprite.spriteName = "best_price_bar";
		sprite.type = UIBasicSprite.Type.Sliced;
		sprite.width = 144;
		sprite.height = 64;
		

		UILabel label = NGUITools.AddWidget<UILabel>(gameObject, int.MaxValue);
		label.transform.localPosition = new Vector3(351, 0, 0);
		label.depth = 6;
		label.trueTypeFont = this.labelCost.trueTypeFont;
		label.fontSize = 26;
		label.text = "BEST\nVALUE";
		label.effectStyle = UILabel.Effect.Shadow;
		label.effectColor = new Color(0,0,0,0.67f);
		label.effectDistance = new Vector2(-1,4);
		
		UILabel label2 = NGUITools.AddWidget<UILabel>(gameObject, int.MaxValue);
		label2.transform.localPosition = new Vector3(351, 0, 0);
		label2.depth = 7;
		label2.trueTypeFont = this.labelCost.trueTypeFont;
		label2.fontSize = 26;
		label2.text = "BEST\nVALUE";
		label2.effectStyle = UILabel.Effect.Outline;
		label2.effectDistance = new Vector2(1,1);
		label2.effectColor = new Color32(89, 1, 18, 255);
		label2.applyGradient = true;
		label2.gradientBottom = new Color32(145, 180, 196, 255);
		
	}
	
	string to_triade_string(int coins)
	{
		// Right-aligns to 6 characters with group separators and no decimals, so 1500 becomes "
		// 1,500". Wider numbers are padded by nothing and not cut, so columns line up only up to
		// six characters.
		return string.Format("{0,6:N0}", coins);		
	}
	
	/// <summary>
	/// The cast throws InvalidCastException unless the current window's base is a Window_BuyCoins.
	/// This method only stores the key there.
	/// </summary>
	public void on_select_purchase()
	{
		((Window_BuyCoins)WindowManager.current_window.windowBase).pack_name = pack_name;
	}
}
