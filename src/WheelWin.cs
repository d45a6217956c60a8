/// <summary>
/// Prizes of the wheel of fortune, in the order of its 60-degree sectors.
/// </summary>
public enum WheelWin
{
    crystals,
    treasury,
    magic_box,
    wild,
    bonus,
    scatter
}
