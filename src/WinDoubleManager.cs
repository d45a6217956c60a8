/// <summary>
/// The double-up game's announcements; UILinesManager stops its won-line cycle on a lost double.
/// </summary>
public class WinDoubleManager
{
    public delegate void Event();

    public static event Event OnDoubleLoseEvent;
}
