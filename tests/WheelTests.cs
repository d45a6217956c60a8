/*
 * Tests the timed bonus, the money wheel and the prize wheel. CollectDueBonus writes an overdue
 * bonus time into PlayerPrefs and reboots with prefs kept, so the lobby reads that time and offers
 * the bonus. On the third collect the money wheel opens instead of a coin payout. Spin and Again
 * find a seed whose next draw falls in a chosen range and reseed Unity's Random with it. This
 * makes each prize and each magic box result fixed.
 */
using System;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

public class WheelTests
{
    /// <summary>Starts the game again with the next bonus time a minute past, and taps the bonus.</summary>
    static void CollectDueBonus()
    {
        // The time is stored as the text of DateTime.ToBinary. A value one minute in the past
        // makes the bonus due at boot.
        PlayerPrefs.SetString(Player.KEY_NEXT_BONUS_TIME, DateTime.Now.AddMinutes(-1).ToBinary().ToString());
        TestGame.Boot(keepPrefs: true);
        Assert.Equal("Collect", TestGame.Text("Label (timed bonus)"));
        Assert.True(TestGame.Click("Button (timed bonus)"));
        TestGame.Frames(1);
    }

    static void AssertTimerRestarted()
    {
        // The small range allows for time passing between the collect and this check. The regex
        // accepts 03:00:00 or 02:59:5x.
        Assert.InRange(TimerManager.TimeLeft(ETimer.bonus).TotalHours, 2.99, 3.0);
        Assert.Matches("^(03:00:00|02:59:5.)$", TestGame.Text("Label (timed bonus)"));
        // While the timer runs, a tap on the bonus is refused.
        Assert.False(TestGame.Click("Button (timed bonus)"));
    }

    [Fact]
    public void DueBonusTapPaysTheBonusCoinsAndRestartsTheTimer()
    {
        TestGame.Boot();
        CollectDueBonus();
        // Starting coins plus the bonus: 5000 + 500.
        Assert.Equal(5500f, World.player.get_monets());
        Assert.Equal("500", TestGame.Text("Label (timed bonus coins)"));
        AssertTimerRestarted();
    }

    [Fact]
    public void BonusIsDoubledWhileDoubleBonusesRun()
    {
        TestGame.Boot();
        World.player.reset_double_bonuses_time(false);
        CollectDueBonus();
        // With double bonuses running, the same bonus pays 1000, so 5000 + 1000 = 6000.
        Assert.Equal(6000f, World.player.get_monets());
        Assert.Equal("1000", TestGame.Text("Label (timed bonus coins)"));
    }

    [Fact]
    public void ThirdCollectSpinsTheMoneyWheelAndPaysItsWin()
    {
        TestGame.Boot();
        CollectDueBonus();
        CollectDueBonus();
        // NotificationUtils reads 3 as "the next bonus is the wheel".
        Assert.Equal(3, PlayerPrefs.GetInt("BONUS COUNTER"));

        // This third collect opens the money wheel instead of paying coins.
        CollectDueBonus();
        UILabel win = GameObject.Find("Label (wheel win)").GetComponent<UILabel>();
        Assert.True(TestGame.Click("Button (spin wheel)"));
        // A second tap while the wheel turns is refused.
        Assert.False(TestGame.Click("Button (spin wheel)"));
        TestGame.Frames(15);

        int amount = int.Parse(win.text);
        Assert.True(amount > 0);
        // The 6000 comes from the start balance plus two 500 bonuses; the wheel's win is added on
        // top.
        Assert.Equal(6000f + amount, World.player.get_monets());
        Assert.Null(GameObject.Find("Label (wheel win)"));
        Assert.Null(GameObject.Find("Label (timed bonus coins)"));
        // After the wheel the counter starts over at 1.
        Assert.Equal(1, PlayerPrefs.GetInt("BONUS COUNTER"));
        AssertTimerRestarted();
    }

    /// <summary>A seed whose first Random.Range(0, 100) falls in [lo, hi).</summary>
    static int Seed(int lo, int hi)
    {
        // Tries seeds 0, 1, 2 and so on, and returns the first one that fits. Because this
        // consumes draws, the caller reseeds with the returned seed to replay the same draw.
        for (int s = 0; ; s++)
        {
            Random.InitState(s);
            int v = Random.Range(0, 100);
            if (v >= lo && v < hi)
                return s;
        }
    }

    /// <summary>
    /// Taps push with the draw steered to that prize (GetWinByChance's ranges, in WheelWin order);
    /// checks the wheel stops in the prize's 60-degree sector and returns the result window's text.
    /// </summary>
    static string Spin(WheelWin prize)
    {
        // Each prize owns a 16-wide slice of 0–99. The table is indexed by the WheelWin value, so
        // the prize with value 2 gets [80, 96).
        int lo = new[] { 0, 16, 80, 48, 32, 64 }[(int)prize];
        Random.InitState(Seed(lo, lo + 16));
        Assert.True(TestGame.Click("Button (push wheel)"));
        TestGame.Frames(5);
        float angle = GameObject.Find("Prize wheel").transform.localEulerAngles.z;
        // The wheel angle divided by 60 and rounded gives the sector. For example, 125° gives
        // round(2.08) = 2, so sector 2.
        Assert.Equal((int)prize, (int)Math.Round(angle / 60) % 6);
        return TestGame.Text("Label (prize won)");
    }

    /// <summary>Taps again with the magic box draw (discount below 70) in [lo, hi).</summary>
    static void Again(int lo = 0, int hi = 100)
    {
        int crystals = World.player.get_crystals_count();
        Random.InitState(Seed(lo, hi));
        Assert.True(TestGame.Click("Button (prize again)"));
        TestGame.Frames(1);
        // Each again costs 10 crystals.
        Assert.Equal(crystals - 10, World.player.get_crystals_count());
        Assert.Null(GameObject.Find("Label (prize won)"));
    }

    [Fact]
    public void PrizeWheelCreditsEachPrizeAndOkClosesBoth()
    {
        TestGame.Boot();
        Player p = World.player;
        // 10 + 90 gives 100 crystals, enough for every again below.
        p.update_crystals_count(90);
        Assert.True(TestGame.Click("Button (wheel of fortune)"));

        Assert.Equal("+ 10", Spin(WheelWin.crystals));
        // 100 + 10 = 110.
        Assert.Equal(110, p.get_crystals_count());

        Again();
        float coins = p.get_monets();
        // The label reads "+ N"; splitting on the space gives N.
        int gold = int.Parse(Spin(WheelWin.treasury).Split(' ')[1]);
        Assert.Contains(gold, new[] { 250, 500, 1000 });
        Assert.Equal(coins + gold, p.get_monets());

        Again();
        Assert.Equal("+ 30", Spin(WheelWin.bonus));
        Assert.Equal(30, p.get_extra_bonus_count());
        Again();
        Assert.Equal("+ 30", Spin(WheelWin.wild));
        Assert.Equal(30, p.get_extra_wild_count());
        Again();
        Assert.Equal("+ 30", Spin(WheelWin.scatter));
        Assert.Equal(30, p.get_extra_scatter_count());

        // Seeds the magic box draw: below 70 gives a purchase discount, and 70 or more gives 10 of
        // each extra mark.
        Again(0, 70);
        string discount = Spin(WheelWin.magic_box);
        Assert.Contains(p.get_wheel_purchase_bonus(), new[] { 50, 100, 150 });
        Assert.EndsWith("+" + p.get_wheel_purchase_bonus() + "%", discount);

        Again(70, 100);
        Assert.Equal("+10", Spin(WheelWin.magic_box));
        // 30 from the earlier prizes plus 10 from the box, for each of the three extras.
        Assert.Equal(new[] { 40, 40, 40 }, new[] { p.get_extra_bonus_count(), p.get_extra_wild_count(), p.get_extra_scatter_count() });

        // Ok closes both the result window and the wheel.
        Assert.True(TestGame.Click("Button (prize ok)"));
        TestGame.Frames(2);
        Assert.Null(GameObject.Find("Label (prize won)"));
        Assert.Null(GameObject.Find("Button (push wheel)"));
    }

    [Fact]
    public void AgainWithoutTenCrystalsOpensTheGemsShop()
    {
        TestGame.Boot();
        // 10 − 5 leaves 5 crystals, fewer than the 10 that again costs.
        World.player.update_crystals_count(-5);
        TestGame.Click("Button (wheel of fortune)");
        Spin(WheelWin.treasury);

        Assert.True(TestGame.Click("Button (prize again)"));
        TestGame.Frames(1);
        // Nothing was spent; the gems shop opens over the result window, which stays open.
        Assert.Equal(5, World.player.get_crystals_count());
        Assert.NotNull(GameObject.Find("Button (close gems)"));
        Assert.NotNull(GameObject.Find("Label (prize won)"));
    }
}
