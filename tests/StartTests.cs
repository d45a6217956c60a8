/*
 * Checks what a fresh boot leaves behind and how the bet buttons move the bet. The first test
 * covers the player's default values and the lobby labels. The second steps the bet up, to its
 * maximum, to its minimum and past it, then reboots with PlayerPrefs kept. Each test starts with
 * TestGame.Boot, which resets the scene and the shared player state.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstStartShowsTheNewPlayerInTheLobby()
    {
        TestGame.Boot();

        Assert.Equal(5000f, World.player.get_monets());
        Assert.Equal(1, World.player.get_level());
        Assert.Equal(10, World.player.get_crystals_count());
        Assert.Equal(0.25f, World.player.get_last_bet());
        Assert.Equal(9, World.player.get_last_bet_lines());

        Assert.Equal("1", TestGame.Text("Label (level)"));
        Assert.Equal("5000", TestGame.Text("Label (coins)"));
        Assert.Equal(0f, GameObject.Find("Slider (experience)").GetComponent<UISlider>().value);
        Assert.Equal("0.25", TestGame.Text("Label (bet)"));
        // The total is bet times lines: 0.25 × 9 = 2.25.
        Assert.Equal("2.25", TestGame.Text("Label (bet total)"));
        Assert.False(World.instance.spinner.gameObject.activeSelf);
    }

    [Fact]
    public void BetButtonsStepTheBetAndTotalAndTheBetIsKept()
    {
        TestGame.Boot();

        Assert.True(TestGame.Click("Button (bet plus)"));
        Assert.Equal("0.5", TestGame.Text("Label (bet)"));
        // One step up doubles the bet, and the total follows: 0.5 × 9 = 4.5.
        Assert.Equal("4.5", TestGame.Text("Label (bet total)"));
        // The table's step 3 at level 4 is 4 times that level's min bet of 1.
        Assert.Equal(4f, GameData.bet_by_num_and_levelup(3, 4));

        TestGame.Click("Button (bet max)");
        Assert.Equal("5", TestGame.Text("Label (bet)"));
        // At the top bet the total is 5 × 9 = 45.
        Assert.Equal("45", TestGame.Text("Label (bet total)"));

        TestGame.Click("Button (bet min)");
        Assert.Equal("0.25", TestGame.Text("Label (bet)"));

        TestGame.Click("Button (bet minus)");
        // Minus at the lowest bet wraps around to the highest bet, 5.
        Assert.Equal("5", TestGame.Text("Label (bet)"));

        // keepPrefs leaves PlayerPrefs in place, so the bet chosen before the reboot is still
        // there afterwards.
        TestGame.Boot(keepPrefs: true);
        Assert.Equal("5", TestGame.Text("Label (bet)"));
        Assert.Equal("45", TestGame.Text("Label (bet total)"));
    }
}
