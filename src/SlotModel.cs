using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The slot machine behind UISlotController: its marks, reels and paylines, the draw of each
/// spin and the win tiers. Five reels (ids 0 to 4) show three marks each; the result of a spin is
/// drawn when it starts, and the reels come to rest on it.
/// </summary>
public class SlotModel
{
    const int BARABANS = 5;
    const int MARKS_ON_SCREEN = 3;
    const float BARABAN_WIDTH = 170;

    /// <summary>
    /// Seconds until the first reel starts to stop, and between one reel's stop and the next.
    /// </summary>
    const float SPIN_TIME = 1.2f;
    const float STOP_DELAY = 0.4f;

    /// <summary>
    /// Chance weights of the draw: each regular mark by its id (the richer, the rarer), wild,
    /// scatter and bonus, and those three while the player holds extra marks of that type.
    /// </summary>
    static readonly int[] mark_weights = new int[] { 16, 16, 16, 12, 12, 12, 8, 8, 6, 6, 4, 4 };
    const int WEIGHT_SPECIAL = 4;
    const int WEIGHT_EXTRA = 10;

    /// <summary>
    /// The rows of the 30 paylines on reels 0 to 4, row 0 at the top.
    /// </summary>
    static readonly int[][] line_rows = new int[][]
    {
        new int[] { 1, 1, 1, 1, 1 }, new int[] { 0, 0, 0, 0, 0 }, new int[] { 2, 2, 2, 2, 2 },
        new int[] { 0, 1, 2, 1, 0 }, new int[] { 2, 1, 0, 1, 2 }, new int[] { 0, 0, 1, 2, 2 },
        new int[] { 2, 2, 1, 0, 0 }, new int[] { 1, 0, 0, 0, 1 }, new int[] { 1, 2, 2, 2, 1 },
        new int[] { 1, 0, 1, 0, 1 }, new int[] { 1, 2, 1, 2, 1 }, new int[] { 0, 1, 0, 1, 0 },
        new int[] { 2, 1, 2, 1, 2 }, new int[] { 1, 1, 0, 1, 1 }, new int[] { 1, 1, 2, 1, 1 },
        new int[] { 0, 1, 1, 1, 0 }, new int[] { 2, 1, 1, 1, 2 }, new int[] { 0, 0, 2, 0, 0 },
        new int[] { 2, 2, 0, 2, 2 }, new int[] { 0, 2, 0, 2, 0 }, new int[] { 2, 0, 2, 0, 2 },
        new int[] { 1, 0, 2, 0, 1 }, new int[] { 1, 2, 0, 2, 1 }, new int[] { 0, 2, 2, 2, 0 },
        new int[] { 2, 0, 0, 0, 2 }, new int[] { 0, 0, 1, 0, 0 }, new int[] { 2, 2, 1, 2, 2 },
        new int[] { 1, 0, 1, 2, 1 }, new int[] { 1, 2, 1, 0, 1 }, new int[] { 0, 1, 2, 2, 2 },
    };

    /// <summary>
    /// Win-to-stake ratios of the mega win and big win windows and of the feedback caption.
    /// </summary>
    public float megawin = 25;
    public float bigwin = 10;
    public float feedback = 3;

    /// <summary>
    /// The paylines by id, 1 to 30.
    /// </summary>
    public Dictionary<int, LineInfo> lines_info = new Dictionary<int, LineInfo>();

    List<MarkInfo> marks = new List<MarkInfo>();
    Dictionary<EExtraMarkType, int> extra = new Dictionary<EExtraMarkType, int>();
    SpinResult m_result;

    public SlotModel()
    {
        for (int i = 0; i < line_rows.Length; i++)
            lines_info[i + 1] = new LineInfo(i + 1, line_rows[i]);

        extra[EExtraMarkType.wild] = 0;
        extra[EExtraMarkType.scatter] = 0;
        extra[EExtraMarkType.bonus] = 0;
    }

    /// <summary>
    /// Makes the marks from the slot's atlases (mark_01 to mark_12 from marksAtlas; wild, scatter
    /// and bonus from their own), then calls back.
    /// </summary>
    public void InitAtlases(System.Action callback)
    {
        UISlotController slot = UISlotController.instance;

        marks.Clear();
        for (int id = 1; id <= mark_weights.Length; id++)
            marks.Add(new MarkInfo(EExtraMarkType.mark, slot.marksAtlas, Utils.get_mark_name_by_id(id)));

        marks.Add(new MarkInfo(EExtraMarkType.wild, slot.wildAtlas, "wild"));
        marks.Add(new MarkInfo(EExtraMarkType.scatter, slot.scatAtlas, "scatter"));
        marks.Add(new MarkInfo(EExtraMarkType.bonus, slot.bonusAtlas, "bonus"));

        if (callback != null) callback();
    }

    /// <summary>
    /// Builds the five reels under the slot on a first drawn grid.
    /// </summary>
    public void GenerateBarabans(UISlotController controller)
    {
        MarkInfo[][] grid = DrawGrid();

        controller.barabans = new UIBaraban[BARABANS];
        for (int i = 0; i < BARABANS; i++)
        {
            BarabanInfo bi = new BarabanInfo(i, new Vector3((i - (BARABANS - 1) * 0.5f) * BARABAN_WIDTH, 0, 0), ERotateDirection.Down, MARKS_ON_SCREEN);

            // The first mark fills the slot just above the visible rows.
            List<MarkInfo> reel_marks = new List<MarkInfo>();
            reel_marks.Add(DrawMark());
            reel_marks.AddRange(grid[i]);

            controller.barabans[i] = UIBarabanTools.GenerateBaraban(bi, controller, reel_marks);
        }
    }

    /// <summary>
    /// While count is above 0, marks of that type come up about two and a half times as often; at 0
    /// the plain odds return.
    /// </summary>
    public void checkExtra(EExtraMarkType markType, int count)
    {
        extra[markType] = count;
    }

    /// <summary>
    /// Draws the result and sets the reels turning toward it, the last reel stopping last.
    /// </summary>
    /// <param name="win_chance">The chance that a draw paying on the lines is kept (1 keeps every
    /// draw as it falls). Otherwise the reels are drawn again until they pay nothing on the lines,
    /// so a free spin (0.2), whose win is tripled, pays on its lines about a fifth as often.</param>
    public void Spin(float bet, int lines, UIBaraban[] barabans, float win_chance)
    {
        SpinResult result = new SpinResult(DrawGrid(), bet, lines, lines_info);

        if (result.CalculateWonResult() > 0 && Random.Range(0f, 1f) > win_chance)
        {
            for (int tries = 0; tries < 50 && result.CalculateWonResult() > 0; tries++)
                result = new SpinResult(DrawGrid(), bet, lines, lines_info);
        }

        m_result = result;

        for (int i = 0; i < barabans.Length; i++)
            barabans[i].Spin(new List<MarkInfo>(result.marks[i]), marks, SPIN_TIME + STOP_DELAY * i);
    }

    /// <summary>
    /// Brings every reel still turning to rest at once on the drawn result, in id order.
    /// </summary>
    public void Stop(UIBaraban[] barabans)
    {
        for (int i = 0; i < barabans.Length; i++)
            barabans[i].Stop();
    }

    public SpinResult GetSpinResult()
    {
        return m_result;
    }

    /// <summary>
    /// A 5x3 grid, reel by reel, rows top to bottom. A reel holds at most one scatter and one bonus,
    /// so the grid has at most five of each.
    /// </summary>
    MarkInfo[][] DrawGrid()
    {
        MarkInfo[][] grid = new MarkInfo[BARABANS][];

        for (int i = 0; i < BARABANS; i++)
        {
            grid[i] = new MarkInfo[MARKS_ON_SCREEN];
            bool scatter = false;
            bool bonus = false;

            for (int row = 0; row < MARKS_ON_SCREEN; row++)
            {
                MarkInfo mark = DrawMark();
                while ((scatter && mark.markType == EExtraMarkType.scatter) || (bonus && mark.markType == EExtraMarkType.bonus))
                    mark = DrawMark();

                scatter |= mark.markType == EExtraMarkType.scatter;
                bonus |= mark.markType == EExtraMarkType.bonus;
                grid[i][row] = mark;
            }
        }

        return grid;
    }

    /// <summary>
    /// One mark by the weights.
    /// </summary>
    MarkInfo DrawMark()
    {
        int total = 0;
        foreach (MarkInfo mark in marks)
            total += Weight(mark);

        int pick = Random.Range(0, total);
        foreach (MarkInfo mark in marks)
        {
            pick -= Weight(mark);
            if (pick < 0) return mark;
        }

        return marks[0];
    }

    int Weight(MarkInfo mark)
    {
        if (mark.markType == EExtraMarkType.mark)
            return mark_weights[marks.IndexOf(mark)];

        if (extra[mark.markType] > 0)
            return WEIGHT_EXTRA;

        return WEIGHT_SPECIAL;
    }
}
