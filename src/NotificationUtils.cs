/*
 * Schedules one local Android notification for the next bonus when the app quits, and cancels it
 * on the next start, through static calls on a Java class. It also opens the store page and reads
 * the package name and version code.
 */
using System;
using UnityEngine;

public class NotificationUtils : MonoBehaviour
{
    private static AndroidJavaClass _utils;
    private static bool notificationAdded                   = false;
    void Awake()
    {
         _utils = new AndroidJavaClass("net.agasper.unitynotification.UnityNotificationManager");
    }

    void Start()
    {
        RemoveNotification();
    }

    void OnApplicationQuit()
    {
        StartNotification();
    }

    public static void StartNotification()
    {
        // The static flag lets only the first call in a process schedule a notification.
        if (notificationAdded)
        {
            return;
        }

        notificationAdded = true;

        Player player = World.player;
        
        // A bonus counter of 3 selects the wheel text; otherwise &value is replaced by the bonus
        // coins with no decimals.
        string nt_text              = (PlayerPrefs.GetInt("BONUS COUNTER", 0) == 3) ? Localization.Get("text_notification_wheel") : // if the next  bonus is wheel of fortune
                                       Localization.Get("text_notification_bonus").Replace("&value", string.Format("{0:0}", player.get_bonus_coins()));

        // The delay is the seconds until the next bonus, truncated to long; AddNotification
        // converts it to milliseconds.
        AddNotification((long)((player.get_next_bonus_time() - DateTime.Now).TotalSeconds),
                                    GameConfData.Instance.m_AppName, nt_text, new Color32(13, 71, 161, 255), true, true,
                                    true, "app_icon");

    }

    public static void RemoveNotification()
    {
        if (_utils != null)
        {
            // Uses the same id 1 that AddNotification schedules with.
            _utils.CallStatic("CancelNotification", 1);
        }
    }

    public static void AddNotification(
                                        long afterSeconds, string title, 
                                        string message, Color32 bgColor,
                                        bool sound = true, bool vibrate = true, 
                                        bool lights = true, string bigIcon = "")
    {
        if (_utils != null)
        {   
            // The colour is packed as r·65536 + g·256 + b; e.g. (13, 71, 161) gives 870305.
            _utils.CallStatic("SetNotification", 
            
                1, 
                afterSeconds * 1000, 
                title, 
                message, 
                message,
                sound ? 1 : 0,
                vibrate ? 1 : 0,
                lights ? 1 : 0, 
                bigIcon, 
                "notify_icon_small",
                (bgColor.r * 256 * 256) + (bgColor.g * 256) + bgColor.b);
        }
    }

    public static void OpenInMarket(string packageName){

        try
        {
            Application.OpenURL("market://details?id="+packageName);

        }
        catch(System.Exception)
        {
            // Falls back to the web store page if opening the market scheme throws.
            Application.OpenURL("https://play.google.com/store/apps/details?id="+packageName);
        }

    }

    public static string getPackageName(){

        return GameConfData.Instance.m_BundleAndroid;

    }

    public static string getVersionCode(){


        // The using block disposes the Java class handle after the call.
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayerNativeActivity")){
            return javaClass.CallStatic<string>("getMyVersionCode");
        }
    }
}
