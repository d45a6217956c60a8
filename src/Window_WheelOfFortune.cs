/*
 * Wheel of fortune window that allows the banner, returns 0.88 for the shadow alpha and ignores
 * the back action.
 */
using UnityEngine;

public class Window_WheelOfFortune : WindowBase {

    public override EGameWindow GetWindowType()
    {
        return EGameWindow.wnd_wheel_fortune;
    }

    internal override bool CanShowBanner()
    {
        return true;
    }

    internal override float get_shadow_alfa()
    {
        return 0.88f;
    }

    public override void OnBack()
    {
    }
}
