/*
 * Keeps the coin price list in step with the price table. At Start and after each
 * Player.onPurchase event, it destroys the grid's rows and builds one row per coin Price from a
 * hidden template. When the window is shown with a wheel purchase bonus above zero, a badge scales
 * in with a sound. The end of that tween starts the bonus animation on every row.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuyWindowManager : MonoBehaviour
{
	public UIGrid gridCosts;
	public Transform blankLine;
	public UILabel labelBonusType;
	public UILabel labelBonusPercent;

	public Transform wheelBonus;
	
	[SerializeField]
	private BuyWindowLine [] lines;
	
	void Start()
	{
		// Parking the template under the manager keeps it out of the grid, so the rebuild below
		// never destroys it and the grid never positions it.
		blankLine.transform.parent = transform;
		blankLine.gameObject.SetActive(false);
		Player.onPurchase += InitCosts;
		InitCosts(string.Empty);
	}
	
	void OnWindowShow()
	{
		if(World.player.get_wheel_purchase_bonus() > 0) 
		{
			wheelBonus.gameObject.SetActive(false);	
			wheelBonus.gameObject.SetActive(true);
			labelBonusPercent.text = "+" + World.player.get_wheel_purchase_bonus().ToString() + "%";
			TweenScale twn = TweenScale.Begin(wheelBonus.gameObject, 0.2f, Vector3.one);
			twn.method = UITweener.Method.EaseIn;
			twn.eventReceiver = gameObject;
			// The tween calls this when scaling to full size ends. Inactive rows are animated too,
			// since the lookup includes inactive children.
			twn.callWhenFinished = "OnShowWheelBonusFinished";
			SoundManager.PlayFX("cash");
		}
	}
	
	void OnShowWheelBonusFinished()
	{
		BuyWindowLine [] lines = gridCosts.gameObject.GetComponentsInChildren<BuyWindowLine>(true);
		for(int i=0; i<lines.Length; i++)
		{
			BuyWindowLine line = lines[i].GetComponent<BuyWindowLine>();
			line.AnimateBonus();
		}
	}
	
	/// <summary>
	/// The sku argument only matches the onPurchase signature; every event rebuilds the whole list.
	/// </summary>
	void InitCosts(string sku)
	{
		BuyWindowLine[] lines = gridCosts.gameObject.GetComponentsInChildren<BuyWindowLine>(true);
		for(int i=0; i<lines.Length; i++)
		{
			lines[i].gameObject.SetActive(false);
			Destroy(lines[i].gameObject);
		}
		
		Dictionary<string, Price> prices = GameConfData.Instance.m_priceManager.GetPriceByType(Price.EPriceType.coins);
		int index = 0;
		foreach (KeyValuePair<string, Price> pair in prices)
		{
			GameObject go = Instantiate(blankLine.gameObject);
			go.SetActive(true);
			go.transform.parent = gridCosts.transform;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;			
			// Two-digit names counting down from price_20 make a later row sort before an earlier
			// one by name, for example price_19 before price_20.
			go.name = "price_" + (20-index).ToString().PadLeft(2, '0');
			BuyWindowLine line = go.GetComponent<BuyWindowLine>();
			line.Init(pair.Value, pair.Key);
			index++;
		}
		gridCosts.repositionNow = true;
	}
	
	void InitCosts_WP8()
	{
		// Works from the serialized lines array rather than the grid's children. Rows get Init_WP8
		// so that store-formatted prices can replace the local cost text.
		Debug.Log("======================== lines.Length " + lines.Length + " " + OpenIABSlots.formatted_prices.Count);
		for(int i=0; i<lines.Length; i++)
		{
			lines[i].gameObject.SetActive(false);
			Destroy(lines[i].gameObject);
		}
		
		Dictionary<string, Price> prices = GameConfData.Instance.m_priceManager.GetPriceByType(Price.EPriceType.coins);
		int index = 0;
		foreach (KeyValuePair<string, Price> pair in prices)
		{
			GameObject go = Instantiate(blankLine.gameObject);
			go.SetActive(true);
			go.transform.parent = gridCosts.transform;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;			
			go.name = "price_" + (20-index).ToString().PadLeft(2, '0');
			BuyWindowLine line = go.GetComponent<BuyWindowLine>();
			line.Init_WP8(pair.Value, pair.Key);
			index++;
		}
		gridCosts.repositionNow = true;
	}
	
	void OnDestroy()
	{
		Player.onPurchase -= InitCosts;
	}
}
