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
    public Font font;
    public Font trueTypeFont;
    [SerializeField] int mFontSize = 16;
    public Effect effectStyle = Effect.None;
    public Color effectColor = Color.black;
    public Vector2 effectDistance = Vector2.one;
    public bool applyGradient = false;
    public Color gradientBottom = Color.white;

    public string text
    {
        get { return mText; }
        set { mText = value ?? string.Empty; }
    }

    public int fontSize
    {
        get { return mFontSize; }
        set { mFontSize = System.Math.Max(value, 1); }
    }
}
