/*
 * Extra-marks present window: reports its type and allows the banner.
 */
using UnityEngine;

public class Window_ExtraPresent : WindowBase
{
    public override EGameWindow GetWindowType()
    {
        return EGameWindow.wnd_extra_marks_present;
    }

    internal override bool CanShowBanner()
    {
        return true;
    }	
}
