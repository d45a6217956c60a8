using UnityEngine;

/// <summary>
/// Tweens a plain number from "from" to "to". Each frame the value is written to a label (with
/// its format) or a slider when started that way, and sent as customFunction to target's object.
/// </summary>
public class TweenValue : UITweener
{
    public float from;
    public float to;
    /// <summary>
    /// The value of the last sample; a new Begin on the same object starts from it.
    /// </summary>
    public float value;

    public Transform target;
    public string customFunction;

    UILabel label;
    string format;
    UISlider slider;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from + (to - from) * factor;

        if (label != null)
            label.text = string.Format(format, value);

        if (slider != null)
            slider.value = value;

        if (target != null && !string.IsNullOrEmpty(customFunction))
            target.gameObject.SendMessage(customFunction, value, SendMessageOptions.DontRequireReceiver);
    }

    public static TweenValue Begin(GameObject go, float duration, float to)
    {
        TweenValue comp = UITweener.Begin<TweenValue>(go, duration);
        comp.from = comp.value;
        comp.to = to;
        comp.label = null;
        comp.slider = null;
        return comp;
    }

    public static TweenValue BeginUILabel(GameObject go, Transform labelTransform, float duration, float from, float to, string format)
    {
        TweenValue comp = Begin(go, duration, to);
        comp.from = from;
        comp.label = labelTransform.GetComponent<UILabel>();
        comp.format = format;
        return comp;
    }

    public static TweenValue BeginUISlider(GameObject go, Transform sliderTransform, float duration, float from, float to)
    {
        TweenValue comp = Begin(go, duration, to);
        comp.from = from;
        comp.slider = sliderTransform.GetComponent<UISlider>();
        return comp;
    }
}
