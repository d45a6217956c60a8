// Stand-in for the ad service's AdsManager. There is no ad network: no rewarded video ever loads
// and banners are only logged.
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;

    static bool mBannerShown;

    /// <summary>Whether a rewarded video is loaded and can be watched: never, with no network.</summary>
    public bool isWatchForVideo
    {
        get { return false; }
    }

    void Awake()
    {
        Instance = this;
    }

    /// <summary>Logs when the banner would appear (each window asks again).</summary>
    public static void ShowBanner()
    {
        if (!mBannerShown)
            Debug.Log("AdsManager: banner requested (no ad network, nothing shown)");
        mBannerShown = true;
    }

    public static void HideBanner()
    {
        if (mBannerShown)
            Debug.Log("AdsManager: banner hidden");
        mBannerShown = false;
    }

    public static void ShowRewardedVideo()
    {
        Debug.Log("AdsManager: rewarded video requested, none available");
    }
}
