// Stand-in for NGUI's UITweener: the base of the tweens. It runs with the player loop (Update,
// Time.deltaTime), eases its factor and, when a one-shot tween ends, calls back.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        EaseIn,
        EaseOut,
        EaseInOut,
        BounceIn,
        BounceOut,
    }

    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float duration = 1f;
    public float delay = 0f;

    /// <summary>On finishing, callWhenFinished is sent to eventReceiver with this tweener.</summary>
    public GameObject eventReceiver;
    public string callWhenFinished;

    /// <summary>Run on finishing, after callWhenFinished.</summary>
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    [SerializeField] float mFactor = 0f;
    [SerializeField] float mDirection = 1f;
    float mDelayLeft = 0f;
    bool mStarted = false;

    /// <summary>Progress from 0 (start) to 1 (end), before easing.</summary>
    public float tweenFactor
    {
        get { return mFactor; }
        set { mFactor = Mathf.Clamp01(value); }
    }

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

        comp.mStarted = false;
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

    void OnEnable()
    {
        mStarted = false;
    }

    void Update()
    {
        float dt = Time.deltaTime;

        if (!mStarted)
        {
            mStarted = true;
            mDelayLeft = delay;
        }
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= dt;
            if (mDelayLeft > 0f)
                return;
            // The part of this frame left after the delay counts for the tween.
            dt = -mDelayLeft;
            mDelayLeft = 0f;
        }

        float step = duration > 0f ? dt / duration : 1f;
        mFactor += step * mDirection;

        if (style == Style.Once)
        {
            // A tiny tolerance so that whole frames summing to the duration end it on time.
            if (mFactor >= 1f - 1e-4f || duration <= 0f)
            {
                mFactor = 1f;
                Sample(1f, true);
                Finish();
                return;
            }
        }
        else if (style == Style.Loop)
        {
            if (mFactor > 1f)
                mFactor -= (float)System.Math.Floor(mFactor);
        }
        else
        {
            // PingPong: bounce off each end.
            if (mFactor > 1f)
            {
                mFactor = Mathf.Clamp01(2f - mFactor);
                mDirection = -1f;
            }
            else if (mFactor < 0f)
            {
                mFactor = Mathf.Clamp01(-mFactor);
                mDirection = 1f;
            }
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
    public void Sample(float factor, bool isFinished)
    {
        OnUpdate(Ease(method, Mathf.Clamp01(factor)), isFinished);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    static float Ease(Method method, float f)
    {
        switch (method)
        {
            case Method.EaseIn:
                return f * f;
            case Method.EaseOut:
                return 1f - (1f - f) * (1f - f);
            case Method.EaseInOut:
                return f < 0.5f ? 2f * f * f : 1f - 2f * (1f - f) * (1f - f);
            case Method.BounceIn:
                return 1f - Bounce(1f - f);
            case Method.BounceOut:
                return Bounce(f);
            default:
                return f;
        }
    }

    /// <summary>
    /// A falling ball's height as it settles: four arcs of shrinking height, each a parabola
    /// reaching 1 where the arcs meet.
    /// </summary>
    static float Bounce(float f)
    {
        // Arc edges at 0, 4/11, 8/11, 10/11 and 1 of the time; each arc's drop is 1 - height.
        const float k = 121f / 16f;
        if (f < 4f / 11f)
            return k * f * f;
        if (f < 8f / 11f)
        {
            f -= 6f / 11f;
            return k * f * f + 0.75f;
        }
        if (f < 10f / 11f)
        {
            f -= 9f / 11f;
            return k * f * f + 0.9375f;
        }
        f -= 21f / 22f;
        return k * f * f + 0.984375f;
    }
}
