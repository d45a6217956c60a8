// Stand-in for NGUI's UIButtonColor: tints a target widget by the button's state.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State
    {
        Normal,
        Disabled,
    }

    /// <summary>The object whose widget is tinted; this object when not set.</summary>
    public GameObject tweenTarget;
    public Color disabledColor = Color.gray;

    [SerializeField] State mState = State.Normal;
    [SerializeField] Color mDefaultColor = Color.white;
    [SerializeField] bool mDefaultKnown = false;

    public State state
    {
        get { return mState; }
    }

    /// <summary>
    /// Puts the button in a state and tints the target widget: disabledColor when Disabled, its
    /// own colour (as it was before the first tint) when Normal. There is no colour fade, so
    /// immediate or not the colour is set at once.
    /// </summary>
    public void SetState(State state, bool immediate)
    {
        mState = state;

        GameObject target = tweenTarget != null ? tweenTarget : gameObject;
        UIWidget widget = target.GetComponent<UIWidget>();
        if (widget == null)
            return;

        if (!mDefaultKnown)
        {
            mDefaultColor = widget.color;
            mDefaultKnown = true;
        }
        widget.color = state == State.Disabled ? disabledColor : mDefaultColor;
    }
}
