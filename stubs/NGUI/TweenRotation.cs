// Stand-in for NGUI's TweenRotation: tweens the local rotation of its object between two sets of
// euler angles, each axis the short way round.
using UnityEngine;

public class TweenRotation : UITweener
{
    public Vector3 from = Vector3.zero;
    public Vector3 to = Vector3.zero;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localRotation = Quaternion.Euler(new Vector3(
            TurnTowards(from.x, to.x, factor),
            TurnTowards(from.y, to.y, factor),
            TurnTowards(from.z, to.z, factor)));
    }

    // The angle a fraction f of the way from a to b along the shorter arc.
    static float TurnTowards(float a, float b, float f)
    {
        float delta = (b - a) % 360f;
        if (delta > 180f)
            delta -= 360f;
        else if (delta < -180f)
            delta += 360f;
        return a + delta * f;
    }

    /// <summary>Tweens go's local rotation from its current one to rot over duration seconds.</summary>
    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        TweenRotation comp = UITweener.Begin<TweenRotation>(go, duration);
        comp.from = go.transform.localRotation.eulerAngles;
        comp.to = rot.eulerAngles;
        return comp;
    }
}
