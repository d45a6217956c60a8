using System.Collections.Generic;

/// <summary>
/// The marks one spin drew, reel by reel and row by row (row 0 is the top), and what they pay on
/// the player's active lines.
/// </summary>
public class SpinResult
{
    /// <summary>
    /// One paying line: its id and the coins it wins.
    /// </summary>
    public class WonLineInfo
    {
        public int line_id;
        public float win;
    }

    /// <summary>
    /// Pay per coin of the line bet for a run of 3, 4 and 5 marks. A run of wilds alone pays the
    /// wild's own row. With SlotModel's draw weights the lines give back about 84% of the stake,
    /// and about twice the stake while the player holds extra wilds.
    /// </summary>
    static readonly Dictionary<string, int[]> pay_table = new Dictionary<string, int[]>()
    {
        { "mark_01", new int[] { 25, 75, 250 } },
        { "mark_02", new int[] { 25, 75, 250 } },
        { "mark_03", new int[] { 25, 75, 250 } },
        { "mark_04", new int[] { 35, 100, 350 } },
        { "mark_05", new int[] { 35, 100, 350 } },
        { "mark_06", new int[] { 35, 100, 350 } },
        { "mark_07", new int[] { 50, 150, 500 } },
        { "mark_08", new int[] { 50, 150, 500 } },
        { "mark_09", new int[] { 75, 250, 750 } },
        { "mark_10", new int[] { 75, 250, 750 } },
        { "mark_11", new int[] { 100, 300, 1000 } },
        { "mark_12", new int[] { 100, 300, 1000 } },
        { "wild", new int[] { 200, 600, 2000 } },
    };

    public MarkInfo[][] marks;

    float bet;
    int lines;
    Dictionary<int, LineInfo> lines_info;

    public SpinResult(MarkInfo[][] marks, float bet, int lines, Dictionary<int, LineInfo> lines_info)
    {
        this.marks = marks;
        this.bet = bet;
        this.lines = lines;
        this.lines_info = lines_info;
    }

    /// <summary>
    /// Walks each active line (ids 1 to lines) from the left reel. The run's mark is its first
    /// regular mark; a wild stands for it, and a scatter or bonus ends the run. A run of 3 or more
    /// pays bet x the pay table value of the mark. A run made of wilds only pays as wild.
    /// </summary>
    public List<WonLineInfo> GetWonLines()
    {
        List<WonLineInfo> result = new List<WonLineInfo>();

        for (int id = 1; id <= lines && lines_info.ContainsKey(id); id++)
        {
            int[] rows = lines_info[id].rows;
            MarkInfo mark = null;
            int count = 0;

            for (int reel = 0; reel < marks.Length; reel++)
            {
                MarkInfo m = marks[reel][rows[reel]];

                if (m.markType == EExtraMarkType.scatter || m.markType == EExtraMarkType.bonus)
                    break;

                if (m.markType == EExtraMarkType.mark)
                {
                    if (mark == null)
                        mark = m;
                    else if (mark.spriteName != m.spriteName)
                        break;
                }

                count++;
            }

            if (count < 3)
                continue;

            if (mark == null)
                mark = marks[0][rows[0]];

            WonLineInfo won = new WonLineInfo();
            won.line_id = id;
            won.win = bet * pay_table[mark.spriteName][count - 3];
            result.Add(won);
        }

        return result;
    }

    public float CalculateWonResult()
    {
        float sum = 0;

        foreach (WonLineInfo won in GetWonLines())
            sum += won.win;

        return sum;
    }

    /// <summary>
    /// How many marks of each type stand anywhere on the grid, lines or not.
    /// </summary>
    public Dictionary<EExtraMarkType, int> CheckExtraMark()
    {
        Dictionary<EExtraMarkType, int> result = new Dictionary<EExtraMarkType, int>();
        result[EExtraMarkType.mark] = 0;
        result[EExtraMarkType.wild] = 0;
        result[EExtraMarkType.scatter] = 0;
        result[EExtraMarkType.bonus] = 0;

        foreach (MarkInfo[] reel in marks)
        {
            foreach (MarkInfo m in reel)
                result[m.markType]++;
        }

        return result;
    }

    /// <summary>
    /// The reel sprites that show marks of this type, read off the reels at rest.
    /// </summary>
    public List<UIBarabanSprite> GetMarksByType(EExtraMarkType markType, UISlotController controller)
    {
        return controller.GetSpritesByType(markType);
    }
}
