// Stand-in for NGUI's UIBasicSprite: the base of sprite-like widgets, with its fill type.
public abstract class UIBasicSprite : UIWidget
{
    public enum Type
    {
        Simple,
        Sliced,
    }

    public Type type = Type.Simple;
}
