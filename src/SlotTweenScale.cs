using UnityEngine;

/// <summary>
/// Window show/hide scale: show grows the window from its current scale to the given one, hide
/// shrinks it from its current scale to almost nothing. When done, functionName is sent to
/// eventReciever.
/// </summary>
public class SlotTweenScale : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public GameObject eventReciever;
    public string functionName;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localScale = from + (to - from) * factor;

        if (isFinished && eventReciever != null && !string.IsNullOrEmpty(functionName))
        {
            eventReciever.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
        }
    }

    public static SlotTweenScale Begin(GameObject go, ETweenType type, Vector3 scale)
    {
        bool show = type == ETweenType.window_show;

        SlotTweenScale comp = UITweener.Begin<SlotTweenScale>(go, show ? 0.3f : 0.2f);
        comp.from = go.transform.localScale;
        // Hiding ends at the same 1% scale that WindowBase.Awake starts a window from.
        comp.to = show ? scale : new Vector3(0.01f, 0.01f, 1f);
        comp.method = show ? UITweener.Method.EaseOut : UITweener.Method.EaseIn;
        comp.style = UITweener.Style.Once;
        comp.eventReciever = null;
        comp.functionName = null;
        return comp;
    }
}
