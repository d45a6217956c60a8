// Stand-in for NGUI's UIScrollView: a strip of content that scrolls sideways under a clipped panel.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    /// <summary>Distance moved per unit of scroll.</summary>
    public float scrollWheelFactor = 10f;

    /// <summary>
    /// Moves the content sideways by delta times scrollWheelFactor: a negative delta moves it left,
    /// showing what lies to the right.
    /// </summary>
    public void Scroll(float delta)
    {
        if (!enabled || !gameObject.activeInHierarchy)
            return;

        Vector3 pos = transform.localPosition;
        pos.x += delta * scrollWheelFactor;
        transform.localPosition = pos;
    }
}
