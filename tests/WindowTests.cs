using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class WindowTests
{
    static readonly string[] suits = { "Button (diamond)", "Button (leaf)", "Button (heart)", "Button (clover)" };

    /// <summary>Marks standing on the reels, one from each of the first reels.</summary>
    static List<UIBarabanSprite> Marks(int count)
    {
        List<UIBarabanSprite> marks = new List<UIBarabanSprite>();
        for (int i = 0; i < count; i++)
            marks.Add(UISlotController.instance.barabans[i].GetSpritesResult()[1]);
        return marks;
    }

    static void Show(EGameWindow window, object init)
    {
        WindowManager.add_window_to_show_list(window, init);
        WindowManager.show_windows_list();
        TestGame.Frames(0.5f);
    }

    static EGameWindow Current()
    {
        return WindowManager.current_window == null ? EGameWindow.wnd_invalid : WindowManager.current_window.window_name;
    }

    /// <summary>A free spin: it costs nothing, uses one free spin and pays three times the grid.</summary>
    static float FreeSpin()
    {
        Player player = World.player;
        float coins = player.get_monets();
        int count = player.get_free_spins_count();

        Assert.True(TestGame.Click("Button (spin)"));
        Assert.Equal(coins, player.get_monets());
        for (int i = 0; i < 300 && UISlotController.isPlaying; i++)
            PlayerLoop.Frame();

        UIBaraban[] reels = UISlotController.instance.barabans;
        MarkInfo[][] grid = new MarkInfo[reels.Length][];
        for (int i = 0; i < reels.Length; i++)
            grid[i] = reels[i].GetSpritesResult().ConvertAll(s => s.markInfo).ToArray();
        float win = new SpinResult(grid, player.get_last_bet(), player.get_last_bet_lines(), new SlotModel().lines_info).CalculateWonResult();

        Assert.Equal(coins + 3 * win, player.get_monets(), 2);
        Assert.Equal(count - 1, player.get_free_spins_count());
        return win;
    }

    [Fact]
    public void ThreeScattersAddFourFreeSpins()
    {
        TestGame.Boot();

        Show(EGameWindow.wnd_free_spin_animation, Marks(3));
        WindowManager.press_back();
        TestGame.Frames(2);

        Assert.Equal(4, World.player.get_free_spins_count());
        Assert.Equal(EGameWindow.wnd_invalid, Current());
        Assert.Null(GameObject.Find("wnd_free_spin_animation(Clone)"));
        FreeSpin();
    }

    [Theory]
    [InlineData(4, 8)]
    [InlineData(5, 16)]
    public void FourAndFiveScattersAddEightAndSixteen(int scatters, int spins)
    {
        TestGame.Boot();
        Show(EGameWindow.wnd_free_spin_animation, Marks(scatters));
        TestGame.Frames(2);
        Assert.Equal(spins, World.player.get_free_spins_count());
    }

    [Fact]
    public void AFreeSpinPaysThreeTimesItsWin()
    {
        TestGame.Boot();
        Random.InitState(7);
        World.player.set_free_spins_count(100);

        float win = 0;
        for (int spin = 0; spin < 100 && win == 0; spin++)
        {
            win = FreeSpin();
            // Lets a free-spin window that scatters bring add its spins before the next spin.
            TestGame.Frames(2);
        }
        Assert.True(win > 0);
    }

    [Fact]
    public void ABoxPickPaysItsPrizeAndRevealsTheRest()
    {
        TestGame.Boot();
        Player player = World.player;
        float stake = player.get_last_bet() * player.get_last_bet_lines();
        float coins = player.get_monets();
        Show(EGameWindow.wnd_bonus_game_box, Marks(3));
        WindowManager.press_back();
        TestGame.Frames(1);
        Assert.Equal(EGameWindow.wnd_bonus_game_box, Current());

        Assert.True(TestGame.Click("Box 3"));
        TestGame.Frames(0.2f);
        Assert.False(TestGame.Click("Box 1"));
        float prize = player.get_monets() - coins;
        Assert.Equal("+ " + prize, TestGame.Text("Label (prize 3)"));
        Assert.Contains(prize / stake, new float[] { 4, 6, 8, 10, 12, 14 });

        TestGame.Frames(1.5f);
        List<float> prizes = new List<float>();
        for (int i = 1; i <= 6; i++)
        {
            UILabel label = GameObject.Find("Label (prize " + i + ")").GetComponent<UILabel>();
            Assert.Equal(1f, label.alpha);
            prizes.Add(float.Parse(label.text.Substring(2)) / stake);
        }
        prizes.Sort();
        Assert.Equal(new float[] { 4, 6, 8, 10, 12, 14 }, prizes);

        TestGame.Frames(3.5f);
        Assert.Equal(EGameWindow.wnd_invalid, Current());
        Assert.Equal(coins + prize, player.get_monets());
    }

    /// <summary>
    /// Right colour doubles, right suit quadruples; after five right guesses the win is paid.
    /// </summary>
    [Fact]
    public void CardGamePaysX2ForColourX4ForSuitAndPaysOutAfterFive()
    {
        TestGame.Boot();
        Player player = World.player;
        float coins = player.get_monets();
        Show(EGameWindow.wnd_bonus_game_card, Marks(3));
        Window_GameCard window = (Window_GameCard)WindowManager.current_window.windowBase;
        float expected = player.get_last_bet() * player.get_last_bet_lines();

        for (int card = 0; card < 5; card++)
        {
            int face = System.Array.IndexOf(window.cardsSprites, window.cards[card].transform.GetChild(1).GetComponent<UI2DSprite>().sprite2D);
            bool suit = card == 1;
            Assert.True(TestGame.Click(suit ? suits[face] : face % 2 == 0 ? "Button (red)" : "Button (black)"));
            Assert.False(TestGame.Click("Button (black)"));
            TestGame.Frames(2.2f);
            expected *= suit ? 4 : 2;
            Assert.Equal(expected, window.winAmount);
        }

        TestGame.Frames(5.5f);
        Assert.Equal(coins + expected, player.get_monets(), 2);
        Assert.Equal(EGameWindow.wnd_invalid, Current());
    }

    [Fact]
    public void CardGameMissLosesAll()
    {
        TestGame.Boot();
        float coins = World.player.get_monets();
        Show(EGameWindow.wnd_bonus_game_card, Marks(3));
        Window_GameCard window = (Window_GameCard)WindowManager.current_window.windowBase;
        int face = System.Array.IndexOf(window.cardsSprites, window.cards[0].transform.GetChild(1).GetComponent<UI2DSprite>().sprite2D);

        TestGame.Click(suits[(face + 1) % 4]);
        TestGame.Frames(2f);
        Assert.Equal("0", TestGame.Text("Label (card win)"));
        TestGame.Frames(1.5f);
        Assert.Equal(EGameWindow.wnd_invalid, Current());
        Assert.Equal(coins, World.player.get_monets());
    }

    /// <summary>
    /// Queued out of order, big win shows first (back cannot close it): its text after 3 s, its
    /// particles fade away, then it closes and mega win follows, whose mesh particles stay longer.
    /// </summary>
    [Fact]
    public void BigAndMegaWinShowTheirTextThenClose()
    {
        TestGame.Boot();
        WindowManager.add_window_to_show_list(EGameWindow.wnd_mega_win);
        Show(EGameWindow.wnd_big_win, null);
        WindowManager.press_back();
        Transform big = WindowManager.current_window.transform;
        Assert.Null(GameObject.Find("Label (big win)"));

        TestGame.Frames(3f);
        Assert.NotNull(GameObject.Find("Label (big win)"));
        TestGame.Frames(1f);
        Assert.True(big.Find("Particles (coins)") == null);
        Assert.Equal(EGameWindow.wnd_big_win, Current());

        TestGame.Frames(1.5f);
        Assert.True(big == null);
        Assert.Equal(EGameWindow.wnd_mega_win, Current());
        Transform mega = WindowManager.current_window.transform;

        TestGame.Frames(3.5f);
        Assert.NotNull(GameObject.Find("Label (mega win)"));
        Assert.True(mega.Find("Particles (coins)") != null);
        TestGame.Frames(2.5f);
        Assert.Equal(EGameWindow.wnd_invalid, Current());
    }

    [Fact]
    public void LevelUpPaysTheLevelBonusWhenShown()
    {
        TestGame.Boot();
        Player player = World.player;
        player.update_experience(GameData.experience_for_levelup(1));
        UISlotController.instance.CheckExperience();
        float coins = player.get_monets();

        WindowManager.show_windows_list();
        TestGame.Frames(0.5f);
        Assert.Equal("2", TestGame.Text("Label (new level)"));
        Assert.Equal(coins + GameData.levelup_bonus(2), player.get_monets());
        Assert.False(WindowManager.contais_window(EGameWindow.wnd_rate_us));
    }

    [Fact]
    public void TripleBoostTriplesTheBonusAndLevelFiveQueuesRateUs()
    {
        TestGame.Boot();
        Player player = World.player;
        player.update_level();
        player.update_level();
        player.update_level();
        player.reset_triple_level_bonus_time(false);
        player.update_experience(GameData.experience_for_levelup(4));
        UISlotController.instance.CheckExperience();
        float coins = player.get_monets();

        WindowManager.show_windows_list();
        TestGame.Frames(0.5f);
        Assert.Equal(coins + 3 * GameData.levelup_bonus(5), player.get_monets());
        Assert.True(WindowManager.contais_window(EGameWindow.wnd_rate_us));

        TestGame.Frames(10.5f);
        Assert.Equal(EGameWindow.wnd_rate_us, Current());
        Assert.True(TestGame.Click("Button (rate)"));
        Assert.Contains("OpenURL market://details?id=" + NotificationUtils.getPackageName(), Debug.log);
    }

    [Fact]
    public void OutOfCoinsOpensTheCoinShop()
    {
        TestGame.Boot();
        Show(EGameWindow.wnd_out_of_coins, null);

        Assert.False(TestGame.Click("Button (watch video)"));
        Assert.True(TestGame.Click("Button (out of coins buy)"));
        TestGame.Frames(0.5f);
        Assert.Equal(EGameWindow.wnd_add_found, Current());
        Assert.NotNull(WindowManager.current_window.windowBase);
    }

    /// <summary>
    /// One at a time by EGameWindow order; back closes the current one; a modal comes in front of
    /// it and closing the modal leaves the queue as it was.
    /// </summary>
    [Fact]
    public void QueueShowsByPriorityBackClosesAndAModalGoesOnTop()
    {
        TestGame.Boot();
        WindowManager.add_window_to_show_list(EGameWindow.wnd_help);
        Show(EGameWindow.wnd_rate_us, null);
        Assert.Equal(EGameWindow.wnd_rate_us, Current());
        Assert.Null(GameObject.Find("wnd_help(Clone)"));

        WindowManager.show_modal_window(EGameWindow.wnd_out_of_coins);
        TestGame.Frames(0.5f);
        Transform modal = WindowManager.modal_window.transform;
        Assert.True(modal.localPosition.z < WindowManager.current_window.transform.localPosition.z);
        TestGame.Click("Button (close out of coins)");
        TestGame.Frames(0.5f);
        Assert.True(modal == null);
        Assert.Equal(EGameWindow.wnd_rate_us, Current());

        WindowManager.press_back();
        TestGame.Frames(0.5f);
        Assert.Equal(EGameWindow.wnd_help, Current());
        WindowManager.press_back();
        TestGame.Frames(0.5f);
        Assert.Equal(EGameWindow.wnd_invalid, Current());
    }
}
