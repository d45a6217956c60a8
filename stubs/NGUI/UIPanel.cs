// Stand-in for NGUI's UIPanel: groups widgets with a draw depth and an optional clip area.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public int depth = 0;

    /// <summary>Size of the clipped area; zero on an axis means that axis is not clipped.</summary>
    public Vector2 clipSize;

    /// <summary>The visible size: the clip size on clipped axes, the screen's size otherwise.</summary>
    public Vector2 GetViewSize()
    {
        return new Vector2(clipSize.x > 0f ? clipSize.x : Screen.width,
                           clipSize.y > 0f ? clipSize.y : Screen.height);
    }
}
