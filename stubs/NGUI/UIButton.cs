// Stand-in for NGUI's UIButton: a tap (OnClick) runs its onClick list while it is enabled.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    /// <summary>
    /// A button takes taps while the behaviour is enabled and its collider (if any) is enabled.
    /// Setting it switches the collider and shows the Normal or Disabled state.
    /// </summary>
    public bool isEnabled
    {
        get
        {
            if (!enabled)
                return false;
            Collider col = GetComponent<Collider>();
            return col == null || col.enabled;
        }
        set
        {
            Collider col = GetComponent<Collider>();
            if (col != null)
                col.enabled = value;
            SetState(value ? State.Normal : State.Disabled, true);
        }
    }

    public void OnClick()
    {
        if (isEnabled)
            EventDelegate.Execute(onClick);
    }
}
