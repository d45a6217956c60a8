// Stand-in for NGUI's ActiveAnimation: plays an Animation and calls back when its clip is done.
using AnimationOrTween;
using UnityEngine;

public class ActiveAnimation : MonoBehaviour
{
    /// <summary>On finishing, callWhenFinished is sent to eventReceiver with this ActiveAnimation.</summary>
    public GameObject eventReceiver;
    public string callWhenFinished;

    Animation mAnim;

    /// <summary>
    /// Plays anim's clip forward and returns the ActiveAnimation on anim's object that watches
    /// it, with no callbacks yet. It finishes on the first update after the clip stops, or on the next
    /// frame when there is no clip.
    /// </summary>
    public static ActiveAnimation Play(Animation anim, Direction playDirection)
    {
        ActiveAnimation aa = anim.GetComponent<ActiveAnimation>();
        if (aa == null)
            aa = anim.gameObject.AddComponent<ActiveAnimation>();

        aa.mAnim = anim;
        aa.eventReceiver = null;
        aa.callWhenFinished = null;
        aa.enabled = true;
        anim.Play();
        return aa;
    }

    void Update()
    {
        if (mAnim.isPlaying)
            return;

        enabled = false;

        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
    }
}
