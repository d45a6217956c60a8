using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SlotTests
{
    static MarkInfo M(int id) { return new MarkInfo(EExtraMarkType.mark, null, Utils.get_mark_name_by_id(id)); }
    static readonly MarkInfo W = new MarkInfo(EExtraMarkType.wild, null, "wild");
    static readonly MarkInfo S = new MarkInfo(EExtraMarkType.scatter, null, "scatter");
    static readonly MarkInfo B = new MarkInfo(EExtraMarkType.bonus, null, "bonus");

    static int Spins() { return PlayerPrefs.GetInt(Player.AD_EVERY_SPIN); }

    /// <summary>
    /// Runs frames (at most 30 s) until done, closing each window that a spin queued as a player
    /// would, so a bonus game does not hold the slot.
    /// </summary>
    static void RunUntil(System.Func<bool> done)
    {
        WindowData closed = null;
        for (int i = 0; i < 900 && !done(); i++)
        {
            WindowData shown = WindowManager.current_window;
            if (!UISlotController.isPlaying && shown != null && shown != closed)
            {
                shown.hide();
                closed = shown;
            }
            PlayerLoop.Frame();
        }
        Assert.True(done());
    }

    /// <summary>
    /// Holding 30 extra wilds, taps spin until a spin pays (a free spin costs nothing and pays
    /// triple); each time the coins move by the stake and the win that the paylines give for the
    /// grid standing on the reels, and one extra wild wears off.
    /// </summary>
    [Fact]
    public void SpinChargesTheStakeAndPaysTheGridOnTheReels()
    {
        TestGame.Boot();
        Player player = World.player;
        player.update_extra_wild_count(30);
        float stake = player.get_last_bet() * player.get_last_bet_lines();
        float win = 0;
        int spins = 0;

        while (spins < 30 && win == 0)
        {
            float before = player.get_monets();
            bool free = player.get_free_spins_count() > 0;

            Assert.True(TestGame.Click("Button (spin)"));
            Assert.Equal(free ? before : before - stake, player.get_monets(), 3);
            RunUntil(() => !UISlotController.isPlaying);
            spins++;

            UIBaraban[] reels = UISlotController.instance.barabans;
            MarkInfo[][] grid = new MarkInfo[reels.Length][];
            for (int i = 0; i < reels.Length; i++)
                grid[i] = reels[i].GetSpritesResult().ConvertAll(s => s.markInfo).ToArray();

            win = new SpinResult(grid, player.get_last_bet(), player.get_last_bet_lines(), new SlotModel().lines_info).CalculateWonResult();
            Assert.Equal(free ? before + 3 * win : before - stake + win, player.get_monets(), 2);
            RunUntil(() => WindowManager.current_window == null);
        }

        Assert.True(win > 0);
        Assert.Equal(30 - spins, player.get_extra_wild_count());
        Assert.Equal((30 - spins).ToString(), TestGame.Text("Label (extra wild)"));
    }

    [Fact]
    public void AutoSpinSpinsUntilSwitchedOff()
    {
        TestGame.Boot();

        Assert.True(TestGame.Click("Button (auto)"));
        Assert.True(UISlotController.isPlaying);
        RunUntil(() => Spins() == 3);

        Assert.True(TestGame.Click("Button (auto)"));
        TestGame.Frames(10);
        Assert.False(UISlotController.isPlaying);
        Assert.Equal(3, Spins());
    }

    /// <summary>
    /// Rows top to bottom:  m1 m1 m1 m1 B  /  m3 W m3 m3 m3  /  m4 m4 W S m4.
    /// Line 1 (middle) pays mark_03 x5 with the wild standing in, line 2 (top) mark_01 x4, line 3
    /// (bottom) mark_04 x3 up to the scatter; line 4 (V: m1 W W m3 B) pays mark_01 x3 only when
    /// four lines are played.
    /// </summary>
    [Fact]
    public void PaylinesPayRunsFromTheLeftOnActiveLinesOnly()
    {
        MarkInfo[][] grid = new MarkInfo[][]
        {
            new MarkInfo[] { M(1), M(3), M(4) },
            new MarkInfo[] { M(1), W, M(4) },
            new MarkInfo[] { M(1), M(3), W },
            new MarkInfo[] { M(1), M(3), S },
            new MarkInfo[] { B, M(3), M(4) },
        };
        Dictionary<int, LineInfo> lines = new SlotModel().lines_info;

        SpinResult three = new SpinResult(grid, 0.5f, 3, lines);
        List<SpinResult.WonLineInfo> won = three.GetWonLines();
        Assert.Equal(new[] { 1, 2, 3 }, won.ConvertAll(w => w.line_id));
        Assert.Equal(new[] { 5, 4, 3 }, won.ConvertAll(w => w.count));
        Assert.Equal(0.5f * (250 + 75 + 35), three.CalculateWonResult());
        Assert.Equal(0.5f * (250 + 75 + 35 + 25), new SpinResult(grid, 0.5f, 4, lines).CalculateWonResult());

        Dictionary<EExtraMarkType, int> counts = three.CheckExtraMark();
        Assert.Equal(2, counts[EExtraMarkType.wild]);
        Assert.Equal(1, counts[EExtraMarkType.scatter]);
        Assert.Equal(1, counts[EExtraMarkType.bonus]);
    }

    [Fact]
    public void SpinAboveTheCoinsIsRefusedAndOpensOutOfCoins()
    {
        TestGame.Boot();
        Player player = World.player;
        player.update_monets(1 - player.get_monets());

        Assert.True(TestGame.Click("Button (spin)"));

        Assert.False(UISlotController.isPlaying);
        Assert.Equal(1, player.get_monets(), 3);
        Assert.True(WindowManager.contais_window(EGameWindow.wnd_out_of_coins));
    }
}
