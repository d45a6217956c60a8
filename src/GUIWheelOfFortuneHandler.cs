/*
 * Runs one spin of the wheel of fortune and pays out its prize. Start builds the prize table
 * win_dic and hands it to WheelWinManager for display. WheelGo picks the prize first, then tweens
 * the wheel to an angle derived from it. The tween's finish callbacks chain OnRotationFinish, a
 * 0.8 s pause and ShowResult, which credits the player and opens the result window whose close
 * handler may hide this window. Replay re-enables input and reruns Start on the static instance,
 * so each replay re-rolls the prize amounts.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Random = UnityEngine.Random;

[System.Reflection.ObfuscationAttribute(Exclude = true)]
public class GUIWheelOfFortuneHandler : MonoBehaviour
{
    #region Win Manager
    [SerializeField]
    WheelWinManager         m_WinMngr = null;
    WheelWinExt             m_ext_win;
    #endregion

    # region Contorll

    public Transform    wheel;
    public FortuneWheelHandler wheelHandler;
    public GameObject   buttonPush;
    float speed;
    float oneWheel;

    public static float maxTime = 3f;
    public static bool IsActive = false;
    
    WheelOfFortuneData wheelOfFortuneData;

    public static bool   wheelIsStarted = false;
    static GUIWheelOfFortuneHandler instance;

    bool isReplay = false;

    int wheel_purchase_bonus = 0;

    #endregion

    /// <summary>
    /// instance is set in Awake and not cleared on destroy; a destroyed Unity object compares equal
    /// to null, so this check skips a torn-down window.
    /// </summary>
    public static void Replay()
    {
        if (instance != null)
        {
            instance.EnableButton(true);
            instance.isReplay = true;
            instance.wheelHandler._BoxCollider.enabled = true;
            instance.Start();
        }
    }

    public WindowBase window;
    void Start()
    {
        // Returns early while wheelOfFortuneData is still null, so the collider is only enabled
        // here once wheel data has been stored.
        OnGetWheelData(wheelOfFortuneData, null);

        win_dic = new Dictionary<WheelWin, int>();
        win_dic.Add(WheelWin.bonus, 30);
        win_dic.Add(WheelWin.wild, 30);
        win_dic.Add(WheelWin.scatter, 30);
        win_dic.Add(WheelWin.crystals, 10);

        // 70% of rolls make the magic box a discount worth 50, 100 or 150 (Range(1, 4) on ints
        // yields 1 to 3); otherwise it is an extra pack of 10.
        m_ext_win  = UnityEngine.Random.Range(0, 100) < 70 ? WheelWinExt.discount : WheelWinExt.extra_pack;
        int boxVal = 10;
        if (m_ext_win == WheelWinExt.discount)
        {
            boxVal = UnityEngine.Random.Range(1, 4) * 50;
        }
        
        win_dic.Add(WheelWin.magic_box, boxVal);

        
        float rand = World.player.get_bonus_coins();
        // val 0, 1 or 2 scales the player's bonus coins by 0.5, 1 or 2; e.g. 250 bonus coins and
        // val 0 give a treasury of 125, cast down to int.
        int val = UnityEngine.Random.Range(0, 3);
        float mult = 1.0f;

        if (val == 0)
        {
            mult = 0.5f;
        }
        
        if (val == 2)
        {
            mult = 2.0f;
        }
        win_dic.Add(WheelWin.treasury, (int)(rand * mult));

        m_WinMngr.Init(win_dic, m_ext_win);
    }

    void Awake()
    {
        instance            = this;
        wheelIsStarted      = false;
        IsActive            = true;
    }

    void OnDestroy()
    {
        IsActive            = false;
        wheelIsStarted      = false;
    }

    void OnGetWheelData(object sender, EventArgs e)
    {
        if (this == null || sender == null)
        {
            return;
        }

        wheelOfFortuneData = (WheelOfFortuneData)sender;

        wheelHandler._BoxCollider.enabled = true;
    }

    public void EnableButton(bool enable)
    {
        buttonPush.GetComponent<BoxCollider>().enabled = enable;
    }

    internal void WheelGo()
    {
        WheelResult();

        SoundManager.PlayFX("wheel_fortune_spin");
        EnableButton(false);
        currentAngle       = wheel.localEulerAngles.z;
        // Two full turns, plus 60° per prize ordinal, plus up to ±24° of jitter; e.g. ordinal 2
        // ends between 816° and 864°. The jitter stays under half the 60° step, so the stop stays
        // closer to its own centre than to a neighbour's.
        float end          = 720 + ((int)rez)*60 + UnityEngine.Random.Range( -24f, 24f);

        // SetValue receives each tweened value and writes it to the wheel's z angle;
        // OnRotationFinish runs when the 3 s ease-out ends.
        TweenValue tv      = TweenValue.Begin(this.gameObject, 3, end);
        tv.duration = 3f;
        tv.from = currentAngle;
        tv.method = UITweener.Method.EaseOut;
        tv.target = transform;
        tv.customFunction = "SetValue";
        tv.eventReceiver = this.gameObject;
        tv.callWhenFinished = "OnRotationFinish";
    }

    /// <summary>
    /// Splits 0 to 99 into five bands of 16 and a last band of 20: 0–15 crystals, 16–31 treasury,
    /// 32–47 bonus, 48–63 wild, 64–79 scatter, 80–99 magic box; e.g. 50 gives wild.
    /// </summary>
    WheelWin GetWinByChance(int val)
    {
        WheelWin rez = WheelWin.magic_box;

        if (val < 16)
        {
            rez = WheelWin.crystals;
        }
        else if (val < 32)
        { 
            rez = WheelWin.treasury;
        }
        else if (val < 48)
        {
            rez = WheelWin.bonus;
        }
        else if (val < 64)
        {
            rez = WheelWin.wild;
        }
        else if (val < 80)
        {
            rez = WheelWin.scatter;
        }
        return rez;
    }

    void WheelResult()
    {
        rez = GetWinByChance(Random.Range(0, 100));
    }

     void OnGetWheelResult(object sender, EventArgs e)
    {
        if (this == null || sender == null) return;
        // Any sender that is not a string-keyed dictionary leaves result as it was.
        if (!(sender is Dictionary<string, object>)) return;
        result = (Dictionary<string, object>)sender;
    }

    Dictionary<string, object> result = new Dictionary<string, object>();

    #region work with wheel rotate

    void OnGoClick()
    {

    }

    
    
    private float currentWheelAngle;
    private float currentAngle;
    
    void SetValue(float val)
    {
        wheel.localEulerAngles = new Vector3(0f, 0f, val);
    }

    Dictionary<WheelWin, int> win_dic = new Dictionary<WheelWin, int>();
    WheelWin rez                       = WheelWin.bonus;
    bool leftRotate                    = true;

    [System.Reflection.ObfuscationAttribute(Exclude = true)]
    private void OnRotationFinish()
    {
        SoundManager.StopFX("wheel_fortune_spin");
        // A 0.8 s tween with no target serves only as a delay before ShowResult.
        TweenValue act = TweenValue.Begin(this.gameObject, 0.8f, 10f);
        act.target = null;
        act.eventReceiver = this.gameObject;
        act.callWhenFinished = "ShowResult";
    }

    [System.Reflection.ObfuscationAttribute(Exclude = true)]
    void ShowResult()
    {
        #region DEBUG result
        if (Utils.debug)
        {
            Debug.Log("RESULT = " + rez);
        }
        #endregion
        
        Dictionary<string, string> d  = new Dictionary<string, string>();
        // rez is always a key here, since Start adds all six prizes that GetWinByChance can
        // return.
        int     amount = win_dic[rez];

        // A first spin clears any stored wheel purchase bonus; a replay keeps it until a discount
        // win or OnClose sets it again.
        if (!isReplay)
        {
            World.player.set_wheel_purchase_bonus(0);
        }

        switch (rez)
        {
            case WheelWin.bonus:
                d.Add("anim", "bonus");
                World.player.update_extra_bonus_count(amount);
                d.Add("text", "+ " + amount);
                break;
            case WheelWin.crystals:
                d.Add("texture", "wheel_crystal");
                d.Add("text", "+ " + amount);
                World.player.update_crystals_count(amount);
                break;
            case WheelWin.magic_box:
                d.Add("texture", "wheel_gift");
                d.Add("text", WheelWinManager.GetWinText(amount.ToString(), m_ext_win));
                switch (m_ext_win)
                {
                    case WheelWinExt.discount:
                        // Kept so OnClose can reapply it; the field is written only here, so on
                        // other prizes it keeps its earlier value (0 at first).
                        wheel_purchase_bonus = amount;
                        World.player.set_wheel_purchase_bonus(amount);
                        break;

                    case WheelWinExt.extra_pack:
                        // An extra pack adds the same amount to the scatter, bonus and wild
                        // counts.
                        World.player.update_extra_scatter_count(amount);
                        World.player.update_extra_bonus_count(amount);
                        World.player.update_extra_wild_count(amount);
                        break;
                }
                break;
            case WheelWin.scatter:
                d.Add("anim", "scatter");
                d.Add("text", "+ " + amount);    
                World.player.update_extra_scatter_count(amount);
                break;
            case WheelWin.treasury:
                d.Add("texture", "wheel_gold");
                d.Add("text", "+ " + amount + " " + Localization.Get("lbl_coins"));
                World.player.update_monets(amount);
                break;
            case WheelWin.wild:
                d.Add("anim", "wild");
                d.Add("text", "+ " + amount);
                World.player.update_extra_wild_count(amount);
                break;
        }
        
       

        // d carries the display keys (anim or texture, plus text) to the result window; OnClose
        // receives its outcome.
        WindowManager.show_modal_window(EGameWindow.wnd_win_wheel_fortune, d, OnClose );
    }

    void OnClose(WindowData sender)
    {
        // returnParametrs is cast to bool, so it must hold a bool; only a true result reapplies
        // the stored purchase bonus and hides this window.
        if ((bool)sender.returnParametrs)
        {
            World.player.set_wheel_purchase_bonus(wheel_purchase_bonus);
            window.hide();
        }
    }
    #endregion
}
