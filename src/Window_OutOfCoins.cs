/*
 * Offers two ways out of an empty balance: the coin shop window, or a rewarded video whose button
 * Start enables only when AdsManager reports isWatchForVideo.
 */
using UnityEngine;

public class Window_OutOfCoins : WindowBase
{
    public override EGameWindow GetWindowType()
    {
        return EGameWindow.wnd_out_of_coins;
    }

    internal override bool CanShowBanner()
    {
        return true;
    }

    public UIButton watchForVideoBtn;

    void Start()
    {
        if (AdsManager.Instance.isWatchForVideo)
        {
            watchForVideoBtn.GetComponent<BoxCollider>().enabled = true;
            watchForVideoBtn.SetState(UIButtonColor.State.Normal, true);
        }
        else
        {
            watchForVideoBtn.GetComponent<BoxCollider>().enabled = false;
            watchForVideoBtn.SetState(UIButtonColor.State.Disabled, true);
        }
    }

    public void OpenBuyCoins()
    {
        // Hides itself before opening the shop window.
        hide();
        WindowManager.show_window(EGameWindow.wnd_add_found);
    }

    public void WatchForCoins()
    {
        AdsManager.ShowRewardedVideo();
        hide();
    }
}
