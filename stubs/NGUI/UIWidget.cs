// Stand-in for NGUI's UIWidget: the base of every drawn element (colour, alpha, depth, size).
// There is no renderer; the state is kept in serialized fields so Instantiate copies it.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected int mDepth = 0;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public float alpha
    {
        get { return mColor.a; }
        set { mColor.a = Mathf.Clamp01(value); }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public int width
    {
        get { return mWidth; }
        set { mWidth = Math.Max(value, 2); }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = Math.Max(value, 2); }
    }

    /// <summary>
    /// Puts the widget on whole pixels: its local position is rounded and its scale reset to one
    /// (subclasses also take their native size where they know it).
    /// </summary>
    public virtual void MakePixelPerfect()
    {
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3((float)Math.Round(pos.x), (float)Math.Round(pos.y), pos.z);
        Vector3 scale = transform.localScale;
        transform.localScale = new Vector3(scale.x < 0f ? -1f : 1f, scale.y < 0f ? -1f : 1f, 1f);
    }
}
