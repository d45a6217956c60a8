/*
 * Disables a button while a Window_GameCard reveal runs and re-enables it when the reveal
 * finishes, subscribing to those static events in Awake and unsubscribing in OnDestroy. Locking
 * turns off the button's collider, sets its disabled state and greys its direct child widgets.
 * Unlocking restores the collider and the normal state and sets the child widgets to white.
 */
using UnityEngine;
using System.Collections;

public class UICardsButtonLocker : MonoBehaviour
{
    public bool includeLabels = false;
    public BoxCollider _collider;

    UIButton button;
    bool is_locked = false;

    void Awake()
    {
        Window_GameCard.OnStartRevealEvent += Lock;
        Window_GameCard.OnFinishRevealEvent += Unlock;

        if (_collider == null)
            _collider = gameObject.GetComponent<BoxCollider>();

        button = GetComponent<UIButton>();

    }

    void Lock()
    {
        StartCoroutine(LockWidgets(true));
    }

    void Unlock()
    {
        StartCoroutine(LockWidgets(false));
    }

    /// <summary>
    /// The coroutine never yields a value, so its whole body runs during StartCoroutine. Repeated
    /// lock or unlock requests are dropped by comparing with is_locked.
    /// </summary>
    IEnumerator LockWidgets(bool _lock)
    {
        if (_lock && is_locked || !_lock && !is_locked)
            yield break;

        is_locked = _lock;

        if (is_locked)
        {
            // The collider is taken from the UIButton found on this object in Awake, so that
            // object needs both a UIButton and a Collider.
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
        Window_GameCard.OnStartRevealEvent -= Lock;
        Window_GameCard.OnFinishRevealEvent -= Unlock;
    }

}
