/// <summary>
/// Tells SlotTweenScale whether to grow a window in or shrink it.
/// </summary>
public enum ETweenType
{
    window_show,
    window_hide
}
