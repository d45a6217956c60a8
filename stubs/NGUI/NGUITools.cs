// Stand-in for NGUI's NGUITools: adding children and widgets, playing a UI sound, activation.
using UnityEngine;

public static class NGUITools
{
    static AudioSource mSource;

    /// <summary>A new active child of parent at its origin, unrotated, scale one, on its layer.</summary>
    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject("GameObject");
        if (parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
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
            if (go != null)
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
    /// Plays clip once at this volume and pitch on a shared UI audio source (made on first use);
    /// a missing clip or a silent volume plays nothing and returns null.
    /// </summary>
    public static AudioSource PlaySound(AudioClip clip, float volume, float pitch)
    {
        if (clip == null || volume <= 0.01f)
            return null;

        if (mSource == null)
        {
            GameObject go = new GameObject("NGUI Sound");
            Object.DontDestroyOnLoad(go);
            mSource = go.AddComponent<AudioSource>();
        }
        mSource.pitch = pitch;
        mSource.PlayOneShot(clip, volume);
        return mSource;
    }

    public static void SetActive(GameObject go, bool state)
    {
        if (go != null)
            go.SetActive(state);
    }
}
