// Stand-in for NGUI's UIBasicSprite: the base of sprite-like widgets, with its fill type.
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    public enum Type
    {
        Simple,
        Sliced,
    }

    [SerializeField] protected Type mType = Type.Simple;

    public Type type
    {
        get { return mType; }
        set { mType = value; }
    }
}
