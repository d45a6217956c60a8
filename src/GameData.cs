/*
 * Static tables and formulas for level-based slot values: lines, bet range and steps, level-up
 * rewards and experience, and a museum bonus by player level. Bet steps are multiples of
 * min_bet(level) = level / 4. The top step, 20, gives exactly max_bet(level) = 5 × level.
 */
using UnityEngine;

public class GameData
{
	public const int BONUS_HOURS = 3;
	public const int TRIPLE_LEVEL_BOUNUS_HOURS = 7 * 24;
	public const int DOUBLE_BONUSES_HOURS = 7 * 24;
	public const int DOUBLE_EARNINGS_HOURS = 7;
	/// <summary>
	/// 36 * 60 is 2160 minutes, that is 36 hours; 7 * 24 above is 168 hours.
	/// </summary>
	public const int FIRST_PAY_TIMER_MINUTES = 36 * 60;


	private static int [] m_bet_steps = new int[] {
		0, 1, 2, 4, 8, 16, 20
	};

	private static int[] m_max_lines = new int[]
	{
		0, 9, 12, 15, 18, 21, 24, 27
	};


	public static int[] ach_levels = new int[] {
		6000,
		10000,
		16000,
		25000,
		47000,
		64000,
		88000,
		100000,
		150000,
		200000,
		250000,
		300000,
		500000,
		700000,
		900000,
		1000000,
		1250000,
		1500000,
		1750000,
		2000000,
		2250000,
		2500000,
		2750000,
		3000000,
		3250000,
		3500000,
		3750000,
		4000000,
		4250000,
		4500000,
		4750000,
		5000000,
		5250000,
		5500000,
		5750000,
		6000000,
		6250000,
		6500000,
		6750000,
		7000000,
		7250000,
		7500000,
		7750000,
		8000000,
		8250000,
		8500000,
		8750000,
		9000000,
		9250000,
		9500000,
		9750000,
		10000000,
		11250000,
		11500000,
		11750000,
		12000000,
		12250000,
		12500000,
		12750000,
		13000000,
		2000000000,
		2000000000,
		2000000000
	};

	public static int max_lines (int level)
	{
		// Levels 0 to 6 read the table and higher levels get 30: level 3 allows 15 lines.
		int max = 30;
		if(level < 7)
			max = m_max_lines[level];
		return max;
	}

	public static float max_bet (int level)
	{
		return 5 * level;
	}

	public static float levelup_bonus(int level)
	{
		// For example, level 3 gives 15 lines × 15 max bet = 225.
		return max_lines(level) * max_bet(level);
	}

	public static float min_bet (int level)
	{
		return level / 4.0f;
	}

	public static float revard_for_levelup(int level)
	{
		return 5 * 50 * level;
	}
	
	public static float experience_for_levelup(int level)
	{
		return 10f * level * max_bet(level) * max_lines(level);
	}

	public static float experience_on_level (int level)
	{
		// Sums experience_for_levelup for every level below this one: level 3 gives 450 + 2400 =
		// 2850.
		float sum = 0f;
		for (int i = 1; i < level; ++i) {
			sum += 10f * i * max_bet(i) * max_lines(i);
		}
		return sum;
	}

	public static int num_of_bets_for_levelup (int level)
	{
		// For level 1 and up, the formula divides out to 10 × level: level 3 gives 30.
		return Mathf.RoundToInt(experience_for_levelup (level) / (max_bet(level) * max_lines(level)));
	}

	public static float bet_by_num_and_levelup (int num, int level)
	{
		// num is clamped to the last step: step 3 at level 4 is 4 times min_bet, 4.
		if (num > (m_bet_steps.Length-1))
			num = m_bet_steps.Length-1;
		return min_bet(level) * m_bet_steps[num];
	}

	public static float next_bet (float bet, int level)
	{
		// At level 4 (min 1, max 20), a bet of 4 is step 4 at index 3 and yields 8. The top step,
		// or any bet at or above max, wraps to index 0 and yields 1. A bet below max that is not
		// on a step yields max_bet.
		int step = Mathf.RoundToInt(bet / min_bet(level));
		int index = System.Array.IndexOf(m_bet_steps, step);
		if (index == m_bet_steps.Length-1 || bet >= max_bet(level))
			index = 0;	
		if (index == -1)
			return max_bet(level);
		return min_bet(level) * m_bet_steps[index + 1];
	}

	public static float previous_bet (float bet, int level)
	{
		// Mirror of next_bet at level 4: a bet of 8 yields 4. Any bet at or below min_bet wraps to
		// max_bet 20, and a bet not on a step also yields max_bet.
		int step = Mathf.RoundToInt(bet / min_bet(level));
		int index = System.Array.IndexOf(m_bet_steps, step);
		if (index == -1 || bet <= min_bet(level))
			index = 0;
		if (index == 0)
			return max_bet(level);	
		return min_bet(level) * m_bet_steps[index - 1];
	}
	
	public static int museum_bonus ()
	{
		// Later checks override earlier ones, so the highest threshold reached wins; below LEVEL_5
		// the bonus stays 500.
		int bonus = 500;
		int curLevel = World.player.get_level ();
		if (curLevel >= Player.LEVEL_5) { bonus = 1000; }
		if (curLevel >= Player.LEVEL_10) { bonus = 2000; }
		if (curLevel >= Player.LEVEL_15) { bonus = 3000; }
		if (curLevel >= Player.LEVEL_20) { bonus = 5000; }

		return bonus;
	}
}
