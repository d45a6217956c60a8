/*
 * Disables and greys a button from spin start until the spin stops or is cancelled, with optional
 * holds during free spins and auto spin. is_locked mirrors the button's current look. The
 * free-spin and auto-spin flags are set only when their option is on, and each records a hold. An
 * unlock request is dropped while a hold is active, so the button stays locked until the mode ends
 * and a later unlock arrives.
 */
using UnityEngine;

public class UISpinButtonLocker : MonoBehaviour
{
    public bool lock_on_free_spins = false;
    public bool lock_on_auto_spins = false;
    public UIButton button;

    bool is_locked = false;
    bool is_locked_free_spins = false;
    bool is_locked_auto_spins = false;

    void Awake()
    {
        Player.onFreeSpinCountChanged += OnFreeSpin;
        UISlotController.OnSpinEvent += Lock;
        UISlotController.OnStopEvent += Unlock;
        UISlotController.OnSpinCancelEvent += Unlock;
        UISpinButton.OnAutoSpinModeEvent += OnAutoSpin;
    }

    void OnFreeSpin(int count, bool start)
    {
        // With the option on, a positive count locks the button. When the count drops to 0, the
        // hold flag clears first, so the unlock passes unless auto spin still holds it.
        bool is_free = count > 0;

        if (!lock_on_free_spins) return;

        is_locked_free_spins = is_free;

        LockWidgets(is_free);
    }

    void OnAutoSpin(bool autoSpin)
    {
        // Only records the hold; the look changes at the next lock or unlock request.
        if (lock_on_auto_spins)
            is_locked_auto_spins = autoSpin;
    }

    void Lock()
    {
        LockWidgets(true);
    }

    void Unlock()
    {
        LockWidgets(false);
    }

    void LockWidgets(bool _lock)
    {
        // doesn't change in auto_spin_mode
        if (lock_on_auto_spins && is_locked_auto_spins && !_lock)
            return;

        // doesn't change in free spin mode
        if (lock_on_free_spins && !_lock && is_locked_free_spins)
            return;

        // if lock and now is locked - do nothing 
        if (_lock && is_locked || !_lock && !is_locked)
            return;

        is_locked = _lock;

        if (is_locked)
        {
            // Only direct children of the button are tinted, and the collider must sit on the
            // button's own object.
            button.GetComponent<Collider>().enabled = false;
            button.SetState(UIButtonColor.State.Disabled, true);

            // change color for all sprite widgets
            foreach (Transform child in button.transform)
            {
                UIWidget widget = null;
                if (widget = child.GetComponent<UIWidget>())
                    widget.color = Color.gray;
            }
        }
        else
        {
            button.GetComponent<Collider>().enabled = true;
            button.SetState(UIButtonColor.State.Normal, true);

            // change color for all sprite widgets
            foreach (Transform child in button.transform)
            {
                UIWidget widget = null;
                if (widget = child.GetComponent<UIWidget>())
                    widget.color = Color.white;
            }
        }
    }

    void OnDestroy()
    {
        Player.onFreeSpinCountChanged -= OnFreeSpin;
        UISlotController.OnSpinEvent -= Lock;
        UISlotController.OnStopEvent -= Unlock;
        UISlotController.OnSpinCancelEvent -= Unlock;
        UISpinButton.OnAutoSpinModeEvent -= OnAutoSpin;
    }

}
