/// <summary>
/// One product of the shop: what it gives (count of its type), what it costs, its own bonus
/// percent and its badges.
/// </summary>
public class Price
{
	public enum EPriceType
	{
		coins,
		gems,
		triple_level_bonus,
		double_earnings,
		double_bonuses,
		wild,
		bonus,
		scatter
	}

	public EPriceType type;
	public int count;
	public string cost;
	public int percent;
	public bool isBestValue;
	public bool isMostPopular;

	public Price(EPriceType type, int count, string cost, int percent = 0, bool isBestValue = false, bool isMostPopular = false)
	{
		this.type = type;
		this.count = count;
		this.cost = cost;
		this.percent = percent;
		this.isBestValue = isBestValue;
		this.isMostPopular = isMostPopular;
	}

	/// <summary>
	/// The pack's own percent, plus the purchase bonus won on the wheel when asked for.
	/// </summary>
	public int GetPercent(bool withWheelBonus)
	{
		int result = percent;
		if (withWheelBonus)
			result += World.player.get_wheel_purchase_bonus();
		return result;
	}

	public string GetPercentText(bool withWheelBonus)
	{
		return "+" + GetPercent(withWheelBonus).ToString() + "%";
	}

	/// <summary>
	/// Count plus its percent, truncated: 30000 at 10 gives 33000.
	/// </summary>
	public int GetTotal(bool withWheelBonus)
	{
		return count + count * GetPercent(withWheelBonus) / 100;
	}
}
