using UnityEngine;

/// <summary>
/// The spin button: a tap spins, or stops the running spin once it may stop. With auto_button
/// set it is the auto spin switch instead: a tap turns AutoMode over, and turning it on while the
/// reels rest starts a spin.
/// </summary>
public class UISpinButton : MonoBehaviour
{
    public delegate void EventBool(bool value);

    /// <summary>
    /// Raised when AutoMode changes, with its new value.
    /// </summary>
    public static event EventBool OnAutoSpinModeEvent;

    static bool auto_mode = false;

    public static bool AutoMode
    {
        get { return auto_mode; }
        set
        {
            if (auto_mode == value) return;

            auto_mode = value;
            if (OnAutoSpinModeEvent != null) OnAutoSpinModeEvent(value);
        }
    }

    public bool auto_button = false;
    public UILabel label;

    bool can_stop = false;

    void Awake()
    {
        UISlotController.OnSpinEvent += OnSpin;
        UISlotController.OnCanStopEvent += OnCanStop;
        UISlotController.OnStopEvent += OnStop;
        UISlotController.OnSpinCancelEvent += OnStop;
        OnAutoSpinModeEvent += OnAutoSpinMode;

        UpdateLabel();
    }

    void OnClick()
    {
        if (auto_button)
        {
            AutoMode = !AutoMode;

            if (AutoMode && !UISlotController.isPlaying)
                UISlotController.instance.Spin();
            return;
        }

        if (!UISlotController.isPlaying)
            UISlotController.instance.Spin();
        else if (can_stop)
            UISlotController.instance.Stop();
    }

    void OnSpin()
    {
        can_stop = false;
        UpdateLabel();
    }

    void OnCanStop()
    {
        can_stop = UISlotController.isPlaying;
        UpdateLabel();
    }

    void OnStop()
    {
        can_stop = false;
        UpdateLabel();
    }

    void OnAutoSpinMode(bool auto_spin)
    {
        UpdateLabel();
    }

    void UpdateLabel()
    {
        if (auto_button)
            label.text = AutoMode ? "AUTO: ON" : "AUTO: OFF";
        else
            label.text = can_stop ? "STOP" : "SPIN";
    }

    void OnDestroy()
    {
        UISlotController.OnSpinEvent -= OnSpin;
        UISlotController.OnCanStopEvent -= OnCanStop;
        UISlotController.OnStopEvent -= OnStop;
        UISlotController.OnSpinCancelEvent -= OnStop;
        OnAutoSpinModeEvent -= OnAutoSpinMode;
    }
}
