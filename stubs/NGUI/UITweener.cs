// Stand-in for NGUI's UITweener: the base of the tweens. It runs with the player loop (Update,
// Time.deltaTime), eases its factor and, when a one-shot tween ends, calls back.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        EaseIn,
        EaseOut,
    }

    public enum Style
    {
        Once,
        PingPong,
    }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float duration = 1f;

    /// <summary>On finishing, callWhenFinished is sent to eventReceiver with this tweener.</summary>
    public GameObject eventReceiver;
    public string callWhenFinished;

    /// <summary>Run on finishing, after callWhenFinished.</summary>
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    // Progress from 0 (start) to 1 (end), before easing; a ping-pong tween runs it back and forth.
    [SerializeField] float mFactor = 0f;
    [SerializeField] float mDirection = 1f;

    /// <summary>Replaces the onFinished list with this one call.</summary>
    public void SetOnFinished(EventDelegate.Callback del)
    {
        onFinished = new List<EventDelegate> { new EventDelegate(del) };
    }

    /// <summary>
    /// Gets the tween of type T on go (adding it if there is none) and restarts it from factor 0
    /// as a one-shot tween over duration seconds, with no callbacks, enabled.
    /// </summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
            comp = go.AddComponent<T>();

        comp.mFactor = 0f;
        comp.mDirection = 1f;
        comp.style = Style.Once;
        comp.duration = duration;
        comp.eventReceiver = null;
        comp.callWhenFinished = null;
        comp.onFinished = new List<EventDelegate>();
        comp.enabled = true;
        return comp;
    }

    void Update()
    {
        mFactor += (duration > 0f ? Time.deltaTime / duration : 1f) * mDirection;

        if (style == Style.Once)
        {
            // A tiny tolerance so that whole frames summing to the duration end it on time.
            if (mFactor >= 1f - 1e-4f)
            {
                mFactor = 1f;
                Sample(1f, true);
                Finish();
                return;
            }
        }
        else if (mFactor > 1f)
        {
            mFactor = Mathf.Clamp01(2f - mFactor);
            mDirection = -1f;
        }
        else if (mFactor < 0f)
        {
            mFactor = Mathf.Clamp01(-mFactor);
            mDirection = 1f;
        }

        Sample(mFactor, false);
    }

    /// <summary>
    /// Stops the tween, then sends callWhenFinished to eventReceiver with this tweener (a receiver
    /// without a parameter is still called), then runs onFinished. The callbacks are taken first,
    /// so a callback that begins this tween again does not lose what it sets.
    /// </summary>
    void Finish()
    {
        enabled = false;

        GameObject receiver = eventReceiver;
        string function = callWhenFinished;
        List<EventDelegate> finished = onFinished;

        if (receiver != null && !string.IsNullOrEmpty(function))
            receiver.SendMessage(function, this, SendMessageOptions.DontRequireReceiver);
        EventDelegate.Execute(finished);
    }

    /// <summary>Applies the tween at this factor (0..1), eased by its method.</summary>
    protected void Sample(float factor, bool isFinished)
    {
        float f = Mathf.Clamp01(factor);
        if (method == Method.EaseIn)
            f = f * f;
        else if (method == Method.EaseOut)
            f = 1f - (1f - f) * (1f - f);
        OnUpdate(f, isFinished);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);
}
