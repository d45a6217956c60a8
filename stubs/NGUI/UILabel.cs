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
    public int fontSize = 16;
    public Effect effectStyle = Effect.None;
    public Color effectColor = Color.black;
    public Vector2 effectDistance = new Vector2(1f, 1f);
    public bool applyGradient = false;
    public Color gradientBottom = Color.white;

    /// <summary>Never null, so the host can always print it.</summary>
    public string text
    {
        get { return mText; }
        set { mText = value ?? string.Empty; }
    }
}
