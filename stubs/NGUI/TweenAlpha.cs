// Stand-in for NGUI's TweenAlpha: tweens the alpha of the widget on its object (an object without
// a widget has nothing drawn to fade: the tween keeps the alpha itself).
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    float mAlpha = 1f;

    float value
    {
        get
        {
            UIWidget widget = GetComponent<UIWidget>();
            return widget != null ? widget.alpha : mAlpha;
        }
        set
        {
            UIWidget widget = GetComponent<UIWidget>();
            if (widget != null)
                widget.alpha = value;
            mAlpha = value;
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
