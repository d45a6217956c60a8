/// <summary>
/// Extra prize kinds, kept apart from the six wheel sectors.
/// </summary>
public enum WheelWinExt
{
    discount,
    extra_pack
}
