// Stand-in for OpenIAB's OpenIABEventManager: the behaviour whose static events report the
// billing results (the stand-in's OpenIAB raises them through the internal Raise methods). It is in
// the global namespace: World adds it without `using OnePF`. The events the game subscribes to
// but this device never has cause to raise (billing not supported, inventory, failed consume) are
// declared only.
using System;
using OnePF;
using UnityEngine;

public class OpenIABEventManager : MonoBehaviour
{
#pragma warning disable CS0067
    public static event Action billingSupportedEvent;
    public static event Action<string> billingNotSupportedEvent;
    public static event Action<Inventory> queryInventorySucceededEvent;
    public static event Action<string> queryInventoryFailedEvent;
    public static event Action<Purchase> purchaseSucceededEvent;
    public static event Action<int, string> purchaseFailedEvent;
    public static event Action<Purchase> consumePurchaseSucceededEvent;
    public static event Action<string> consumePurchaseFailedEvent;
#pragma warning restore CS0067

    internal static void RaiseBillingSupported()
    {
        billingSupportedEvent?.Invoke();
    }

    internal static void RaisePurchaseSucceeded(Purchase purchase)
    {
        purchaseSucceededEvent?.Invoke(purchase);
    }

    internal static void RaisePurchaseFailed(int errorCode, string error)
    {
        purchaseFailedEvent?.Invoke(errorCode, error);
    }

    internal static void RaiseConsumePurchaseSucceeded(Purchase purchase)
    {
        consumePurchaseSucceededEvent?.Invoke(purchase);
    }
}
