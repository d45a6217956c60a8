/*
 * Help window that reports its type and answers true to CanShowBanner.
 */
using UnityEngine;

public class Window_Help : WindowBase
{
    public override EGameWindow GetWindowType()
    {
        return EGameWindow.wnd_help;
    }

    internal override bool CanShowBanner()
    {
        return true;
    }
}
