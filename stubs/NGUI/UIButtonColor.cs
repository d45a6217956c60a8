// Stand-in for NGUI's UIButtonColor: tints the widget on its object by the button's state.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State
    {
        Normal,
        Disabled,
    }

    [SerializeField] Color mDefaultColor = Color.white;
    [SerializeField] bool mDefaultKnown = false;

    /// <summary>
    /// Tints the widget: gray when Disabled, its own colour (as it was before the first tint) when
    /// Normal. There is no colour fade, so immediate or not the colour is set at once.
    /// </summary>
    public void SetState(State state, bool immediate)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget == null)
            return;

        if (!mDefaultKnown)
        {
            mDefaultColor = widget.color;
            mDefaultKnown = true;
        }
        widget.color = state == State.Disabled ? Color.gray : mDefaultColor;
    }
}
