// Stand-in for NGUI's NGUITools: adding children and widgets, and playing a UI sound.
using UnityEngine;

public static class NGUITools
{
    static AudioSource mSource;

    /// <summary>A new active child of parent at its origin, unrotated, scale one.</summary>
    public static GameObject AddChild(GameObject parent)
    {
        return Place(new GameObject("GameObject"), parent);
    }

    /// <summary>A clone of prefab as a child of parent at its origin, unrotated, scale one.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        return Place(Object.Instantiate(prefab), parent);
    }

    static GameObject Place(GameObject go, GameObject parent)
    {
        Transform t = go.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        return go;
    }

    /// <summary>
    /// A new child holding a widget of type T at this depth; int.MaxValue means one above the
    /// deepest widget already under go.
    /// </summary>
    public static T AddWidget<T>(GameObject go, int depth) where T : UIWidget
    {
        if (depth == int.MaxValue)
        {
            depth = 0;
            foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true))
                depth = System.Math.Max(depth, w.depth + 1);
        }

        GameObject child = AddChild(go);
        child.name = typeof(T).Name;
        T widget = child.AddComponent<T>();
        widget.depth = depth;
        return widget;
    }

    /// <summary>
    /// Plays clip once at this pitch on a shared UI audio source (made on first use); a silent
    /// volume plays nothing.
    /// </summary>
    public static void PlaySound(AudioClip clip, float volume, float pitch)
    {
        if (volume <= 0.01f)
            return;

        if (mSource == null)
            mSource = new GameObject("NGUI Sound").AddComponent<AudioSource>();
        mSource.pitch = pitch;
        mSource.PlayOneShot(clip, volume);
    }
}
