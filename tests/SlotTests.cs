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

    /// <summary>The marks standing on the reels, reel by reel, top to bottom.</summary>
    static MarkInfo[][] Grid()
    {
        UIBaraban[] reels = UISlotController.instance.barabans;
        MarkInfo[][] grid = new MarkInfo[reels.Length][];
        for (int i = 0; i < reels.Length; i++)
            grid[i] = reels[i].GetSpritesResult().ConvertAll(s => s.markInfo).ToArray();
        return grid;
    }

    /// <summary>
    /// Once the windows of the last spin are closed, taps spin and runs the spin out, or with stop
    /// taps again once it may stop, which must end it at once. Returns the paylines of the grid
    /// that stands on the reels.
    /// </summary>
    static List<SpinResult.WonLineInfo> Spin(bool stop = false)
    {
        RunUntil(() => WindowManager.current_window == null);
        Assert.True(TestGame.Click("Button (spin)"));
        if (stop)
        {
            TestGame.Frames(0.3f);
            Assert.True(TestGame.Click("Button (spin)"));
            Assert.False(UISlotController.isPlaying);
        }
        RunUntil(() => !UISlotController.isPlaying);
        Player player = World.player;
        return new SpinResult(Grid(), player.get_last_bet(), player.get_last_bet_lines(), new SlotModel().lines_info).GetWonLines();
    }

    static float Sum(List<SpinResult.WonLineInfo> won)
    {
        float sum = 0;
        foreach (SpinResult.WonLineInfo w in won) sum += w.win;
        return sum;
    }

    /// <summary>
    /// Taps spin until a spin pays on two lines or more (extra wilds help; a free spin costs
    /// nothing and pays triple): each time the coins move by the stake and the win that the
    /// paylines give for the grid on the reels. The won lines then show one after another.
    /// </summary>
    [Fact]
    public void SpinChargesTheStakeAndPaysTheGridOnTheReels()
    {
        TestGame.Boot();
        Random.InitState(1);
        Player player = World.player;
        player.update_extra_wild_count(30);
        float stake = player.get_last_bet() * player.get_last_bet_lines();
        List<SpinResult.WonLineInfo> won = new List<SpinResult.WonLineInfo>();

        for (int spins = 0; spins < 30 && won.Count < 2; spins++)
        {
            float before = player.get_monets();
            bool free = player.get_free_spins_count() > 0;
            won = Spin();
            Assert.Equal(free ? before + 3 * Sum(won) : before - stake + Sum(won), player.get_monets(), 2);
        }

        Assert.True(won.Count >= 2);
        Assert.NotNull(GameObject.Find("Line " + won[0].line_id));
        Assert.Null(GameObject.Find("Line " + won[1].line_id));
        TestGame.Frames(1.1f);
        Assert.Null(GameObject.Find("Line " + won[0].line_id));
        Assert.NotNull(GameObject.Find("Line " + won[1].line_id));
    }

    /// <summary>
    /// A tap on spin while the reels turn brings them to rest at once on the grid that the spin
    /// drew: the grid of the same spin left to run out.
    /// </summary>
    [Fact]
    public void StopEndsTheSpinAtOnceOnTheDrawnGrid()
    {
        List<string>[] names = new List<string>[2];
        for (int run = 0; run < 2; run++)
        {
            TestGame.Boot();
            Random.InitState(2);
            Spin(stop: run == 1);
            names[run] = new List<string>();
            foreach (MarkInfo[] reel in Grid())
                foreach (MarkInfo m in reel) names[run].Add(m.spriteName);
        }

        Assert.Equal(names[0], names[1]);
    }

    /// <summary>
    /// Auto spins on its own; a window queued during a spin holds the next spin until it closes.
    /// Switched off, no spin follows.
    /// </summary>
    [Fact]
    public void AutoSpinSpinsOnItsOwnPausingForWindowsUntilSwitchedOff()
    {
        TestGame.Boot();
        Random.InitState(3);

        Assert.True(TestGame.Click("Button (auto)"));
        Assert.True(UISlotController.isPlaying);
        WindowManager.add_window_to_show_list(EGameWindow.wnd_help);
        TestGame.Frames(8);
        Assert.False(UISlotController.isPlaying);
        Assert.Equal(1, Spins());

        RunUntil(() => Spins() == 3);
        Assert.True(TestGame.Click("Button (auto)"));
        TestGame.Frames(10);
        Assert.False(UISlotController.isPlaying);
        Assert.Equal(3, Spins());
    }

    /// <summary>
    /// Saved extra wilds wear off one per spin, and the lobby shows the count; in 60 spins they
    /// put far more wilds on the reels than 60 spins without them.
    /// </summary>
    [Fact]
    public void SavedExtraWildsComeUpMoreOftenAndWearOffOnePerSpin()
    {
        TestGame.Boot();
        PlayerPrefs.SetInt(Player.KEY_EXTRA_WILD_COUNT, 60);
        TestGame.Boot(keepPrefs: true);
        Random.InitState(4);
        Assert.Equal("60", TestGame.Text("Label (extra wild)"));

        int[] wilds = new int[2];
        for (int i = 0; i < 120; i++)
        {
            Spin(stop: true);
            foreach (MarkInfo[] reel in Grid())
                foreach (MarkInfo m in reel)
                    if (m.markType == EExtraMarkType.wild) wilds[i / 60]++;
            if (i == 0) Assert.Equal("59", TestGame.Text("Label (extra wild)"));
        }

        Assert.Equal("0", TestGame.Text("Label (extra wild)"));
        Assert.True(wilds[0] > 1.5f * wilds[1], wilds[0] + " extra against " + wilds[1] + " plain");
    }

    /// <summary>
    /// Spins until a win shows the feedback caption: its win is between 3 and 10 times the stake
    /// (SlotModel's feedback and bigwin), and the caption hides again.
    /// </summary>
    [Fact]
    public void FeedbackCaptionShowsOnAWinBetweenTheFeedbackAndBigWinRatios()
    {
        TestGame.Boot();
        Random.InitState(5);
        Player player = World.player;
        player.update_extra_wild_count(30);
        float stake = player.get_last_bet() * player.get_last_bet_lines();
        float ratio = 0;

        for (int i = 0; i < 30 && GameObject.Find("Feedback") == null; i++)
        {
            bool free = player.get_free_spins_count() > 0;
            ratio = Sum(Spin()) * (free ? 3 : 1) / stake;
        }

        Assert.InRange(ratio, 3f, 9.99f);
        Assert.NotEqual(string.Empty, TestGame.Text("Label (feedback)"));
        TestGame.Frames(2.5f);
        Assert.Null(GameObject.Find("Feedback"));
    }

    /// <summary>
    /// Past the level's experience a spin raises the level: BetCountManager sets the new level's
    /// top bet and lines, and the line boxes show the lines unlocked.
    /// </summary>
    [Fact]
    public void LevelUpSetsTheTopBetAndUnlocksLines()
    {
        TestGame.Boot();
        Assert.Null(GameObject.Find("Line number 10"));
        World.player.update_experience(GameData.experience_for_levelup(1) - 1);

        Spin();

        Assert.Equal("2", TestGame.Text("Label (level)"));
        Assert.Equal("10", TestGame.Text("Label (bet)"));
        Assert.Equal("120", TestGame.Text("Label (bet total)"));
        Assert.NotNull(GameObject.Find("Line number 12"));
        Assert.Null(GameObject.Find("Line number 13"));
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
        Assert.Equal(new[] { 0.5f * 250, 0.5f * 75, 0.5f * 35 }, won.ConvertAll(w => w.win));
        Assert.Equal(0.5f * (250 + 75 + 35 + 25), new SpinResult(grid, 0.5f, 4, lines).CalculateWonResult());

        Dictionary<EExtraMarkType, int> counts = three.CheckExtraMark();
        Assert.Equal(2, counts[EExtraMarkType.wild]);
        Assert.Equal(1, counts[EExtraMarkType.scatter]);
        Assert.Equal(1, counts[EExtraMarkType.bonus]);
    }

    [Fact]
    public void SpinAboveTheCoinsIsRefusedAndOutOfCoinsOpensTheCoinShop()
    {
        TestGame.Boot();
        Player player = World.player;
        player.update_monets(1 - player.get_monets());

        Assert.True(TestGame.Click("Button (spin)"));

        Assert.False(UISlotController.isPlaying);
        Assert.Equal(1, player.get_monets(), 3);
        Assert.True(WindowManager.contais_window(EGameWindow.wnd_out_of_coins));
        TestGame.Frames(0.5f);
        Assert.True(TestGame.Click("Button (out of coins buy)"));
        TestGame.Frames(0.5f);
        Assert.Equal(EGameWindow.wnd_add_found, WindowManager.current_window.window_name);
    }
}
