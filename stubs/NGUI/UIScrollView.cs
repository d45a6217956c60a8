// Stand-in for NGUI's UIScrollView: a strip of content that scrolls sideways under a clipped panel.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    // Distance moved per unit of scroll.
    const float ScrollFactor = 10f;

    /// <summary>
    /// Moves the content sideways by delta times the scroll factor: a negative delta moves it
    /// left, showing what lies to the right.
    /// </summary>
    public void Scroll(float delta)
    {
        Vector3 pos = transform.localPosition;
        pos.x += delta * ScrollFactor;
        transform.localPosition = pos;
    }
}
