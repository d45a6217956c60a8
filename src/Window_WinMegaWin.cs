/*
 * Mega-win banner: three seconds after showing, it activates the text objects, plays myAnim
 * forward and calls hide by name when the animation ends.
 */
using UnityEngine;
using System.Collections;

public class Window_WinMegaWin : WindowBase
{
    public GameObject[] megaWinText;
    public Animation myAnim;

    public override EGameWindow GetWindowType()
    {
        return EGameWindow.wnd_mega_win;
    }

    internal override bool CanShowBanner()
    {
        return true;
    }

    public override void OnWindowShow()
    {
        base.OnWindowShow();
        StartCoroutine(ShowMegaWin());
    }

    IEnumerator ShowMegaWin()
    {
        yield return new WaitForSeconds(3);

        foreach (GameObject currentObject in megaWinText)
        {
            currentObject.SetActive(true);
        }

        ActiveAnimation aa = ActiveAnimation.Play(myAnim , AnimationOrTween.Direction.Forward);
        aa.eventReceiver = this.gameObject;
        aa.callWhenFinished = "hide";
    }

    /// <summary>
    /// Empty override, so the back action does nothing while this banner is up.
    /// </summary>
    public override void OnBack()
    {
    }
}
