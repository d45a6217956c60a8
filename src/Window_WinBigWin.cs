/*
 * Big-win banner: three seconds after showing, it activates the text objects and plays myAnim
 * forward, and the animation's finish calls hide by name to close the window.
 */
using UnityEngine;
using System.Collections;

public class Window_WinBigWin : WindowBase
{
    public GameObject[] bigWinText ;
    public Animation myAnim;

    public override EGameWindow GetWindowType()
    {
        return EGameWindow.wnd_big_win;
    }

    internal override bool CanShowBanner()
    {
        return true;
    }

    public override void OnWindowShow()
    {
        base.OnWindowShow();
        StartCoroutine(ShowBigWin());
    }

    IEnumerator ShowBigWin()
    {
        yield return new WaitForSeconds(3);
        foreach (GameObject currentObject in bigWinText)
        {
            currentObject.SetActive(true);
        }
        ActiveAnimation aa = ActiveAnimation.Play(myAnim, AnimationOrTween.Direction.Forward);
        aa.eventReceiver = this.gameObject;
        aa.callWhenFinished = "hide";

    }

    /// <summary>
    /// Empty override, so back is ignored while the banner plays.
    /// </summary>
    public override void OnBack()
    {
    }
}
