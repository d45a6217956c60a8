using UnityEngine;

/// <summary>
/// Tweens a whole number from "from" to "to" and sends functionName to target's object with the
/// value each time it changes.
/// </summary>
public class TweenValueInt : UITweener
{
    public int from;
    public int to;
    public int value;

    public Transform target;
    public string functionName;

    // False until the first value of this run is sent, so the start value is sent too.
    bool sent;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        int current = Mathf.RoundToInt(from + (to - from) * factor);
        if (sent && current == value)
            return;

        value = current;
        sent = true;

        if (target != null && !string.IsNullOrEmpty(functionName))
            target.gameObject.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
    }

    public static TweenValueInt Begin(GameObject go, float duration, int from, int to)
    {
        TweenValueInt comp = UITweener.Begin<TweenValueInt>(go, duration);
        comp.from = from;
        comp.to = to;
        comp.value = from;
        comp.sent = false;
        return comp;
    }
}
