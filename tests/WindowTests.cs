/*
 * Drives the slot's window queue, through real spins and by queueing windows directly. It covers
 * free spins, the card and box bonus games, the win banners, the level-up payout and modal
 * stacking. Show passes the queue the middle result sprite of the first reels, as the slot does.
 * Current reports wnd_invalid when no window shows. Random is seeded so SpinUntil reaches the
 * wanted window within its limit.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class WindowTests
{
    /// <summary>
    /// The order matches Face's numbering, so suits[Face(card)] is the button for that card's suit.
    /// </summary>
    static readonly string[] suits = { "Button (diamond)", "Button (leaf)", "Button (heart)", "Button (clover)" };

    static EGameWindow Current()
    {
        return WindowManager.current_window == null ? EGameWindow.wnd_invalid : WindowManager.current_window.window_name;
    }

    /// <summary>Taps spin, then stop.</summary>
    static void Spin()
    {
        // The first tap starts the reels; the second, 0.3 s later, stops them.
        Assert.True(TestGame.Click("Button (spin)"));
        TestGame.Frames(0.3f);
        Assert.True(TestGame.Click("Button (spin)"));
    }

    /// <summary>Spins until that window shows, letting other windows run out.</summary>
    static void SpinUntil(EGameWindow window)
    {
        // Spins only while no window shows; otherwise it just runs frames so that open windows can
        // finish. The loop stops after 300 rounds.
        for (int i = 0; i < 300 && Current() != window; i++)
        {
            if (Current() == EGameWindow.wnd_invalid)
                Spin();
            TestGame.Frames(1f);
        }
        Assert.Equal(window, Current());
    }

    /// <summary>A free spin costs nothing, pays three times its grid's win and uses one up.</summary>
    static float FreeSpin()
    {
        Player player = World.player;
        float coins = player.get_monets();
        int count = player.get_free_spins_count();
        Spin();
        // Collects each reel's result marks into one row per reel. A fresh SpinResult then prices
        // them with the current bet and lines, so the expected win comes from the game's own
        // calculation.
        MarkInfo[][] grid = System.Array.ConvertAll(UISlotController.instance.barabans, r => r.GetSpritesResult().ConvertAll(s => s.markInfo).ToArray());
        float win = new SpinResult(grid, player.get_last_bet(), player.get_last_bet_lines(), new SlotModel().lines_info).CalculateWonResult();
        // Compared to two decimal places.
        Assert.Equal(coins + 3 * win, player.get_monets(), 2);
        Assert.Equal(count - 1, player.get_free_spins_count());
        return win;
    }

    /// <summary>Shows a window with marks of the first reels, as the slot hands them over.</summary>
    static void Show(EGameWindow window, int marks)
    {
        List<UIBarabanSprite> list = new List<UIBarabanSprite>();
        for (int i = 0; i < marks; i++)
            list.Add(UISlotController.instance.barabans[i].GetSpritesResult()[1]);
        WindowManager.add_window_to_show_list(window, list);
        WindowManager.show_windows_list();
        TestGame.Frames(0.5f);
    }

    /// <summary>The card's face: 0 red diamond, 1 black leaf, 2 red heart, 3 black clover.</summary>
    static int Face(int card)
    {
        Window_GameCard window = (Window_GameCard)WindowManager.current_window.windowBase;
        // A card's face is the index of its second child's sprite within cardsSprites.
        return System.Array.IndexOf(window.cardsSprites, window.cards[card].transform.GetChild(1).GetComponent<UI2DSprite>().sprite2D);
    }

    [Fact]
    public void ScattersBringFreeSpinsThatCostNothingPayThreeTimesAndCountDown()
    {
        TestGame.Boot();
        Random.InitState(3);
        World.player.update_extra_scatter_count(100);
        SpinUntil(EGameWindow.wnd_free_spin_animation);
        // The animation runs out in 2.5 s and the window closes.
        TestGame.Frames(2.5f);
        Assert.Equal(EGameWindow.wnd_invalid, Current());
        FreeSpin();

        // Free spins seldom win: more of them, until one does.
        World.player.set_free_spins_count(100);
        float win = 0;
        for (int i = 0; i < 100 && win == 0; i++)
        {
            TestGame.Frames(2.5f);
            win = FreeSpin();
        }
        Assert.True(win > 0);
    }

    [Theory]
    [InlineData(3, 4)]
    [InlineData(4, 8)]
    [InlineData(5, 16)]
    public void ThreeFourAndFiveScattersAddFourEightAndSixteen(int scatters, int spins)
    {
        TestGame.Boot();
        Show(EGameWindow.wnd_free_spin_animation, scatters);
        // Each mark's clone, with its sprite, has moved to its place in a row 170 apart.
        UIBarabanSprite[] clones = WindowManager.current_window.transform.gameObject.GetComponentsInChildren<UIBarabanSprite>(true);
        for (int i = 0; i < scatters; i++)
        {
            Assert.Equal(UISlotController.instance.barabans[i].GetSpritesResult()[1].spriteName, clones[i].spriteName);
            // The clones are centred on zero: 3 marks sit at −170, 0 and 170, and 4 marks at −255,
            // −85, 85 and 255.
            Assert.Equal(170 * (i - (scatters - 1) / 2f), clones[i].transform.localPosition.x, 2);
        }
        TestGame.Frames(2f);
        // The fresh player has no free spins before this, so the count equals the spins the window
        // added.
        Assert.Equal(spins, World.player.get_free_spins_count());
    }

    /// <summary>The card game (missed here: all is lost), then next time the box game.</summary>
    [Fact]
    public void BonusMarksBringTheCardGameThenTheBoxGame()
    {
        TestGame.Boot();
        Player player = World.player;
        Random.InitState(5);
        player.update_extra_bonus_count(100);
        // World's toggle outlives a boot: leave it so the next bonus brings the card game.
        if (World.GetRandomGame() == EGameWindow.wnd_bonus_game_card)
            World.GetRandomGame();

        SpinUntil(EGameWindow.wnd_bonus_game_card);
        float coins = player.get_monets();
        // Picks the suit after the card's own suit, so the guess misses. For example, a heart (2)
        // leads to clover (3).
        Assert.True(TestGame.Click(suits[(Face(0) + 1) % 4]));
        TestGame.Frames(3.5f);
        Assert.Equal(EGameWindow.wnd_invalid, Current());
        // A miss loses the whole win, so the coins are unchanged.
        Assert.Equal(coins, player.get_monets());

        SpinUntil(EGameWindow.wnd_bonus_game_box);
        coins = player.get_monets();
        // A second tap while the first box opens is refused.
        Assert.True(UICamera.Click("Box 3"));
        Assert.False(TestGame.Click("Box 1"));
        // The coin change is what box 3 paid.
        float prize = player.get_monets() - coins;
        Assert.Equal("+ " + prize, TestGame.Text("Label (prize 3)"));
        // The prize divided by the total bet must be one of the multipliers. At 0.25 × 9 = 2.25, a
        // ×4 box pays 9.
        Assert.Contains(prize / (player.get_last_bet() * player.get_last_bet_lines()), new float[] { 4, 6, 8, 10, 12, 14 });
        TestGame.Frames(1.5f);
        // After 1.5 s all six prize labels are fully visible, including those of the boxes not
        // chosen.
        for (int i = 1; i <= 6; i++)
            Assert.Equal(1f, GameObject.Find("Label (prize " + i + ")").GetComponent<UILabel>().alpha);
        TestGame.Frames(3.5f);
        Assert.Equal(EGameWindow.wnd_invalid, Current());
    }

    [Fact]
    public void CardGamePaysX2ForAColourX4ForASuitAndPaysOutAfterFive()
    {
        TestGame.Boot();
        Player player = World.player;
        float coins = player.get_monets();
        // The win starts at the total bet. Each colour guess doubles it and the suit guess on card
        // 1 quadruples it: 2.25 × 2 × 4 × 2 × 2 × 2 = 144.
        float win = player.get_last_bet() * player.get_last_bet_lines();
        Show(EGameWindow.wnd_bonus_game_card, 3);
        for (int card = 0; card < 5; card++)
        {
            int face = Face(card);
            // Even faces (diamond, heart) are red, so face % 2 picks the red or black button.
            Assert.True(TestGame.Click(card == 1 ? suits[face] : face % 2 == 0 ? "Button (red)" : "Button (black)"));
            TestGame.Frames(2.2f);
            win *= card == 1 ? 4 : 2;
        }
        // After the fifth card the window pays out and closes.
        TestGame.Frames(5.5f);
        Assert.Equal(coins + win, player.get_monets(), 2);
        Assert.Equal(EGameWindow.wnd_invalid, Current());
    }

    /// <summary>Queued out of order, big win shows first; back cannot close either.</summary>
    [Fact]
    public void BigThenMegaWinShowTheirTextThenClose()
    {
        TestGame.Boot();
        // The mega win is queued before the big win, yet the big win shows first.
        WindowManager.add_window_to_show_list(EGameWindow.wnd_mega_win);
        Show(EGameWindow.wnd_big_win, 0);
        // Back is pressed while the banner shows; the banner still plays its text.
        TestGame.Back();
        TestGame.Frames(3f);
        Assert.Equal("BIG WIN", TestGame.Text("Label (big win)"));
        TestGame.Frames(2.5f);
        TestGame.Back();
        TestGame.Frames(3f);
        Assert.Equal("MEGA WIN", TestGame.Text("Label (mega win)"));
        TestGame.Frames(2.5f);
        Assert.Equal(EGameWindow.wnd_invalid, Current());
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void LevelUpPaysItsBonusTripledByTheBoostAndLevelFiveBringsRateUs(bool boost)
    {
        TestGame.Boot();
        Player player = World.player;
        // Three level-ups take the fresh player from level 1 to 4.
        for (int i = 0; i < 3; i++)
            player.update_level();
        if (boost)
            player.reset_triple_level_bonus_time(false);
        // Adds the experience that level 4 needs, so CheckExperience raises the player to level 5
        // and queues the level-up window.
        player.update_experience(GameData.experience_for_levelup(4));
        UISlotController.instance.CheckExperience();
        float coins = player.get_monets();

        WindowManager.show_windows_list();
        TestGame.Frames(0.5f);
        // levelup_bonus(5) is paid once, or three times with the boost.
        Assert.Equal(coins + (boost ? 3 : 1) * GameData.levelup_bonus(5), player.get_monets());
        TestGame.Frames(10.5f);
        Assert.True(TestGame.Click("Button (rate)"));
        // The rate button logs an OpenURL with a store link built from the package name.
        Assert.Contains("OpenURL market://details?id=" + NotificationUtils.getPackageName(), Debug.log);
    }

    /// <summary>
    /// One at a time; a modal comes on top and leaves the queue as it was; back closes; a window
    /// that can't show (no prefab here) is passed over.
    /// </summary>
    [Fact]
    public void QueueShowsOneAtATimeAModalOnTopAndBackCloses()
    {
        TestGame.Boot();
        WindowManager.add_window_to_show_list(EGameWindow.wnd_help);
        WindowManager.add_window_to_show_list(EGameWindow.wnd_extra_marks_present);
        // Help and extra marks are queued first, yet rate us is what shows, and help stays hidden.
        Show(EGameWindow.wnd_rate_us, 0);
        Assert.Null(GameObject.Find("wnd_help(Clone)"));
        WindowManager.show_modal_window(EGameWindow.wnd_extra_marks_present);
        // Two modals in a row; out of coins ends up on top.
        WindowManager.show_modal_window(EGameWindow.wnd_out_of_coins);
        TestGame.Frames(0.5f);
        // The modal sits nearer the camera, at a lower z, than the queued window, while Anchor
        // stays at 0.
        Assert.True(WindowManager.modal_window.transform.localPosition.z < WindowManager.current_window.transform.localPosition.z);
        Assert.Equal(0f, GameObject.Find("Anchor").transform.localPosition.z);
        Assert.True(TestGame.Click("Button (close out of coins)"));
        TestGame.Frames(0.5f);
        // Closing the modal returns to rate us, with the queue as it was.
        Assert.Equal(EGameWindow.wnd_rate_us, Current());
        TestGame.Back();
        TestGame.Frames(0.5f);
        // Back closed rate us, and the queue moved on to help.
        Assert.Equal(EGameWindow.wnd_help, Current());
        Assert.Null(GameObject.Find("wnd_rate_us(Clone)"));
    }
}
