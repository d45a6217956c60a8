/*
 * Builds the gem price list as one row per gem Price, each a copy of a hidden template placed
 * under a grid. The list is rebuilt at Start and again on every Player.onPurchase event until the
 * manager is destroyed. When the player has a wheel purchase bonus, OnWindowShow pops in a bonus
 * badge. Once that badge's scale tween ends, every row animates its bonus percent.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuyGemsWindowManager : MonoBehaviour
{
	public UIGrid gridCosts;
	public Transform blankLine;
	public UILabel labelBonusType;
	public UILabel labelBonusPercent;

	public Transform wheelBonus;

	[SerializeField]
	private BuyGemsWindowLine [] lines;
	
	void Start()
	{
		// Moving the template out of the grid keeps InitCosts from finding and destroying it and
		// keeps the grid from laying it out. Copies inherit its inactive state, so each one is
		// switched on after Instantiate.
		blankLine.transform.parent = transform;
		blankLine.gameObject.SetActive(false);
		Player.onPurchase += InitCosts;
		InitCosts(string.Empty);
	}
	
	void OnWindowShow()
	{
		if(World.player.get_wheel_purchase_bonus() > 0) 
		{
			// Switching the badge off and on re-runs its disable and enable handlers before the
			// scale tween starts.
			wheelBonus.gameObject.SetActive(false);	
			wheelBonus.gameObject.SetActive(true);
			labelBonusPercent.text = "+" + World.player.get_wheel_purchase_bonus().ToString() + "%";
			TweenScale twn = TweenScale.Begin(wheelBonus.gameObject, 0.2f, Vector3.one);
			twn.method = UITweener.Method.EaseIn;
			twn.eventReceiver = gameObject;
			twn.callWhenFinished = "OnShowWheelBonusFinished";
			SoundManager.PlayFX("cash");
		}
	}
	
	void OnShowWheelBonusFinished()
	{
		BuyGemsWindowLine [] lines = gridCosts.gameObject.GetComponentsInChildren<BuyGemsWindowLine>(true);
		for(int i=0; i<lines.Length; i++)
		{
			BuyGemsWindowLine line = lines[i].GetComponent<BuyGemsWindowLine>();
			line.AnimateBonus();
		}
	}
	
	void InitCosts(string sku)
	{
		BuyGemsWindowLine[] lines = gridCosts.gameObject.GetComponentsInChildren<BuyGemsWindowLine>(true);
		for(int i=0; i<lines.Length; i++)
		{
			// Destroy only takes effect at the end of the frame, so old rows are switched off
			// first to leave the view at once.
			lines[i].gameObject.SetActive(false);
			Destroy(lines[i].gameObject);
		}
		
		Dictionary<string, Price> prices = GameConfData.Instance.m_priceManager.GetPriceByType(Price.EPriceType.gems);
		int index = 0;
		foreach (KeyValuePair<string, Price> pair in prices)
		{
			GameObject go = Instantiate(blankLine.gameObject);
			go.SetActive(true);
			go.transform.parent = gridCosts.transform;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;			
			// Names count down from 20 with two digits: index 0 gives price_20 and index 11 gives
			// price_09, so by name a later row sorts before an earlier one.
			go.name = "price_" + (20-index).ToString().PadLeft(2, '0');
			BuyGemsWindowLine line = go.GetComponent<BuyGemsWindowLine>();
			line.Init(pair.Value, pair.Key);
			index++;
		}
		gridCosts.repositionNow = true;
	}
	
	void InitCosts_WP8()
	{
		// Unlike InitCosts, this clears the serialized lines array instead of the grid's current
		// children, and it fills rows with Init_WP8.
		Debug.Log("======================== lines.Length " + lines.Length + " " + OpenIABSlots.formatted_prices.Count);
		for(int i=0; i<lines.Length; i++)
		{
			lines[i].gameObject.SetActive(false);
			Destroy(lines[i].gameObject);
		}
		
		Dictionary<string, Price> prices = GameConfData.Instance.m_priceManager.GetPriceByType(Price.EPriceType.gems);
		int index = 0;
		foreach (KeyValuePair<string, Price> pair in prices)
		{
			GameObject go = Instantiate(blankLine.gameObject);
			go.SetActive(true);
			go.transform.parent = gridCosts.transform;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;			
			go.name = "price_" + (20-index).ToString().PadLeft(2, '0');
			BuyGemsWindowLine line = go.GetComponent<BuyGemsWindowLine>();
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
