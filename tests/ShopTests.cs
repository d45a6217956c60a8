/*
 * Tests the shops end to end: boots the game, opens a shop by its button, taps a row or buy button
 * and runs half a second of frames, then checks the player's coins, gems, purchase count, boosters
 * and extra marks. OpenIAB.testPaysNextPurchase decides whether the purchase pays; the unpaid test
 * leaves it unset and expects nothing credited. The prices come from the rows' labels, so the
 * expected sums follow the percentages shown.
 */
using UnityEngine;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// Opens the coin shop from the lobby and chooses pack_03 (the third row: 65,000 coins +20%).
    /// </summary>
    static void ChoosePack03()
    {
        TestGame.Boot();
        Assert.True(TestGame.Click("Button (buy coins)"));
        TestGame.Frames(1f);
        // The percent label confirms that price_18 is the +20% pack before it is chosen.
        Assert.Equal("+20%", TestGame.Text("price_18/Label (percent)"));
        Assert.True(TestGame.Click("price_18"));
    }

    [Fact]
    public void PaidCoinPackIsCreditedOnceCountedAndRowsRebuilt()
    {
        ChoosePack03();
        // The row is kept so its destruction can be checked later: a destroyed object compares
        // equal to null under Object's ==.
        GameObject row = GameObject.Find("price_18");

        OnePF.OpenIAB.testPaysNextPurchase = true;
        Assert.True(TestGame.Click("Button (buy pack)"));
        TestGame.Frames(0.5f);

        // The 5,000 starting coins plus 65,000 * 1.2 = 78,000.
        Assert.Equal(5000f + 78000f, World.player.get_monets());
        Assert.Equal(1, World.player.buy_times());
        // A paid purchase also switches ads off.
        Assert.True(World.GetBool("disable ads"));
        Assert.True(row == null);
        // A new row of the same name stands in for the destroyed one.
        Assert.NotNull(GameObject.Find("price_18"));
    }

    [Fact]
    public void UnpaidPurchaseCreditsNothing()
    {
        ChoosePack03();

        Assert.True(TestGame.Click("Button (buy pack)"));
        TestGame.Frames(0.5f);

        // The coins stay at the starting 5,000.
        Assert.Equal(5000f, World.player.get_monets());
        Assert.Equal(0, World.player.buy_times());
        Assert.False(World.GetBool("disable ads"));
    }

    [Fact]
    public void WheelPurchaseBonusRaisesTheGemsCredited()
    {
        TestGame.Boot();
        World.player.set_wheel_purchase_bonus(20);
        Assert.True(TestGame.Click("Button (gems)"));
        TestGame.Frames(2f);
        Assert.Equal("+20%", TestGame.Text("WheelBonus/Label (bonus percent)"));
        // gems_02: 110 gems, its own 10% and the wheel's 20%.
        Assert.Equal("+30%", TestGame.Text("price_19/Label (percent)"));

        OnePF.OpenIAB.testPaysNextPurchase = true;
        Assert.True(TestGame.Click("price_19"));
        TestGame.Frames(0.5f);

        // The 10 starting gems plus 110 * 1.3 = 143, the pack's 10% and the wheel's 20% added
        // together.
        Assert.Equal(10 + 143, World.player.get_crystals_count());
    }

    [Fact]
    public void BoosterIsBoughtOnlyOnItsTabWhileRunOutAndShowsItsTime()
    {
        TestGame.Boot();
        TestGame.Click("Button (buy coins)");
        TestGame.Frames(1f);
        // On the coins tab the booster button refuses the tap and the timer shows nothing.
        Assert.False(TestGame.Click("Button (triple level)"));
        Assert.Equal(string.Empty, TestGame.Text("Timer (triple level)/Label (time left)"));

        TestGame.Click("Button (boosters tab)");
        OnePF.OpenIAB.testPaysNextPurchase = true;
        Assert.True(TestGame.Click("Button (triple level)"));
        TestGame.Frames(0.5f);

        Assert.False(World.player.get_if_triple_level_bonus_expire());
        Assert.True(World.player.get_if_double_earnings_expire());
        // Just under 168 hours, the booster's seven days, counting down.
        Assert.StartsWith("167:59:", TestGame.Text("Timer (triple level)/Label (time left)"));

        TestGame.Click("Button (coins tab)");
        TestGame.Click("Button (boosters tab)");
        // While the triple level booster runs it cannot be bought again; double earnings, still
        // run out, can.
        Assert.False(TestGame.Click("Button (triple level)"));
        Assert.True(TestGame.Click("Button (double earnings)"));
    }

    [Fact]
    public void PaidExtraMarksAreCreditedOnce()
    {
        TestGame.Boot();
        Assert.True(TestGame.Click("Button (shop)"));
        TestGame.Frames(1f);
        Assert.Equal("$0.99", TestGame.Text("Label (wild price)"));

        OnePF.OpenIAB.testPaysNextPurchase = true;
        Assert.True(TestGame.Click("Button (buy wild)"));
        TestGame.Frames(0.5f);

        // The wild pack gives 10 wilds and no scatters, and the label shows the new count.
        Assert.Equal(10, World.player.get_extra_wild_count());
        Assert.Equal(0, World.player.get_extra_scatter_count());
        Assert.Equal("10", TestGame.Text("Label (wild owned)"));
    }
}
