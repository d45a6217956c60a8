// Stand-in for NGUI's UIWidget: the base of every drawn element (colour, alpha, depth, size).
// There is no renderer; the state is kept in public fields so Instantiate copies it.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth = 0;
    public int width = 100;
    public int height = 100;

    public float alpha
    {
        get { return color.a; }
        set { color.a = Mathf.Clamp01(value); }
    }

    /// <summary>Puts the widget on whole pixels: its local position is rounded and its scale reset to one.</summary>
    public void MakePixelPerfect()
    {
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3((float)Math.Round(pos.x), (float)Math.Round(pos.y), pos.z);
        transform.localScale = Vector3.one;
    }
}
