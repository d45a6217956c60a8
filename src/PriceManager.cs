/*
 * Holds the shop's price table keyed by SKU, picks out the products of one type for a shop page,
 * and credits a bought SKU to World.player. BuyProccess looks the SKU up and, by its type, pays
 * coins or gems with their own percent plus the wheel bonus, restarts a booster's period, or adds
 * extra marks.
 */
using System.Collections.Generic;

/// <summary>
/// Every SKU the game sells, and what a bought one credits to the player.
/// </summary>
public class PriceManager
{
	public string sufix = "$";

	/// <summary>
	/// Keys are the SKUs BuyProccess accepts; the Price arguments are type, count, cost, own
	/// percent, best value and most popular, so pack_02 pays 30000 + 3000 = 33000 coins before any
	/// wheel bonus.
	/// </summary>
	public Dictionary<string, Price> price = new Dictionary<string, Price>
	{
		{ "pack_01", new Price(Price.EPriceType.coins, 5000, "0.99") },
		{ "pack_02", new Price(Price.EPriceType.coins, 30000, "4.99", 10) },
		{ "pack_03", new Price(Price.EPriceType.coins, 65000, "9.99", 20, false, true) },
		{ "pack_04", new Price(Price.EPriceType.coins, 140000, "19.99", 30) },
		{ "pack_05", new Price(Price.EPriceType.coins, 400000, "49.99", 50) },
		{ "pack_06", new Price(Price.EPriceType.coins, 1000000, "99.99", 75, true) },

		{ "gems_01", new Price(Price.EPriceType.gems, 20, "0.99") },
		{ "gems_02", new Price(Price.EPriceType.gems, 110, "4.99", 10) },
		{ "gems_03", new Price(Price.EPriceType.gems, 240, "9.99", 20, false, true) },
		{ "gems_04", new Price(Price.EPriceType.gems, 500, "19.99", 30) },
		{ "gems_05", new Price(Price.EPriceType.gems, 1500, "49.99", 50, true) },

		{ "triple_level_bonus", new Price(Price.EPriceType.triple_level_bonus, 1, "2.99") },
		{ "double_earnings", new Price(Price.EPriceType.double_earnings, 1, "1.99") },
		{ "double_bonuses", new Price(Price.EPriceType.double_bonuses, 1, "2.99") },

		{ "wild", new Price(Price.EPriceType.wild, 10, "0.99") },
		{ "bonus", new Price(Price.EPriceType.bonus, 10, "0.99") },
		{ "scatter", new Price(Price.EPriceType.scatter, 10, "0.99") },
	};

	/// <summary>
	/// The prices of one type, in the list's order.
	/// </summary>
	public Dictionary<string, Price> GetPriceByType(Price.EPriceType type)
	{
		Dictionary<string, Price> result = new Dictionary<string, Price>();
		foreach (KeyValuePair<string, Price> pair in price)
		{
			if (pair.Value.type == type)
				result.Add(pair.Key, pair.Value);
		}
		// A type with no products gives an empty dictionary, not null.
		return result;
	}

	/// <summary>
	/// Credits a paid SKU: coins and crystals with their bonus percent and the wheel's, a booster's
	/// period started anew, or extra marks.
	/// </summary>
	public void BuyProccess(string sku)
	{
		// An unknown SKU throws KeyNotFoundException here, before anything is credited.
		Price item = price[sku];
		switch (item.type)
		{
			case Price.EPriceType.coins:
				// GetTotal(true) adds the wheel purchase bonus: pack_03 at 20% with a wheel bonus
				// of 5 gives 65000 + 16250 = 81250.
				World.player.update_monets(item.GetTotal(true));
				break;
			case Price.EPriceType.gems:
				World.player.update_crystals_count(item.GetTotal(true));
				break;
			case Price.EPriceType.triple_level_bonus:
				// Boosters credit no count; buying one restarts its period.
				World.player.reset_triple_level_bonus_time(false);
				break;
			case Price.EPriceType.double_earnings:
				World.player.reset_double_earnings_time(false);
				break;
			case Price.EPriceType.double_bonuses:
				World.player.reset_double_bonuses_time(false);
				break;
			case Price.EPriceType.wild:
				// Extra marks take the plain count, with no percent added.
				World.player.update_extra_wild_count(item.count);
				break;
			case Price.EPriceType.bonus:
				World.player.update_extra_bonus_count(item.count);
				break;
			case Price.EPriceType.scatter:
				World.player.update_extra_scatter_count(item.count);
				break;
		}
	}
}
