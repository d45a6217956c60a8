/// <summary>
/// Screens ScreenManager loads; each value's name is also its prefab's name.
/// </summary>
public enum EScreen
{
    lobby,
    match3
}
