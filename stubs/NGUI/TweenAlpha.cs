// Stand-in for NGUI's TweenAlpha: tweens the alpha of the widget (or else the panel) on its object.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    // Used when the object has neither a widget nor a panel.
    [SerializeField] float mAlpha = 1f;

    public float value
    {
        get
        {
            UIWidget widget = GetComponent<UIWidget>();
            if (widget != null)
                return widget.alpha;
            UIPanel panel = GetComponent<UIPanel>();
            if (panel != null)
                return panel.alpha;
            return mAlpha;
        }
        set
        {
            UIWidget widget = GetComponent<UIWidget>();
            UIPanel panel = GetComponent<UIPanel>();
            if (widget != null)
                widget.alpha = value;
            else if (panel != null)
                panel.alpha = value;
            mAlpha = Mathf.Clamp01(value);
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.Lerp(from, to, factor);
    }

    /// <summary>Tweens go's alpha from its current value to alpha over duration seconds.</summary>
    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        if (duration <= 0f)
            comp.Sample(1f, true);
        return comp;
    }
}
