/// <summary>
/// Player timers: the lobby's timed bonus and the three boosters' periods.
/// </summary>
public enum ETimer
{
    bonus,
    triple_level_bonus,
    double_earnings,
    double_bonuses
}
