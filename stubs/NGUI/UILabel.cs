// Stand-in for NGUI's UILabel: a widget showing a text (no glyphs are drawn; the host prints it).
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Effect
    {
        None,
        Shadow,
        Outline,
    }

    [SerializeField] string mText = string.Empty;
    [SerializeField] Font mFont;
    [SerializeField] Font mTrueTypeFont;
    [SerializeField] int mFontSize = 16;
    [SerializeField] Effect mEffectStyle = Effect.None;
    [SerializeField] Color mEffectColor = Color.black;
    [SerializeField] Vector2 mEffectDistance = Vector2.one;
    [SerializeField] bool mApplyGradient = false;
    [SerializeField] Color mGradientBottom = Color.white;

    public string text
    {
        get { return mText; }
        set { mText = value ?? string.Empty; }
    }

    public Font font
    {
        get { return mFont; }
        set { mFont = value; }
    }

    public Font trueTypeFont
    {
        get { return mTrueTypeFont; }
        set { mTrueTypeFont = value; }
    }

    public int fontSize
    {
        get { return mFontSize; }
        set { mFontSize = System.Math.Max(value, 1); }
    }

    public Effect effectStyle
    {
        get { return mEffectStyle; }
        set { mEffectStyle = value; }
    }

    public Color effectColor
    {
        get { return mEffectColor; }
        set { mEffectColor = value; }
    }

    public Vector2 effectDistance
    {
        get { return mEffectDistance; }
        set { mEffectDistance = value; }
    }

    public bool applyGradient
    {
        get { return mApplyGradient; }
        set { mApplyGradient = value; }
    }

    public Color gradientBottom
    {
        get { return mGradientBottom; }
        set { mGradientBottom = value; }
    }
}
