// Stand-in for NGUI's UIButton: a tap (OnClick) runs its onClick list. UICamera.Click already
// refuses a tap on a button whose collider is disabled.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    public void OnClick()
    {
        EventDelegate.Execute(onClick);
    }
}
