// Stand-in for OpenIAB's OpenIABEventManager: the behaviour whose static events report the
// billing results (the stand-in's OpenIAB raises them through the internal Raise methods). It is in
// the global namespace: World adds it without `using OnePF`.
using System;
using OnePF;
using UnityEngine;

public class OpenIABEventManager : MonoBehaviour
{
    public static event Action billingSupportedEvent;
    public static event Action<string> billingNotSupportedEvent;
    public static event Action<Inventory> queryInventorySucceededEvent;
    public static event Action<string> queryInventoryFailedEvent;
    public static event Action<Purchase> purchaseSucceededEvent;
    public static event Action<int, string> purchaseFailedEvent;
    public static event Action<Purchase> consumePurchaseSucceededEvent;
    public static event Action<string> consumePurchaseFailedEvent;

    internal static void RaiseBillingSupported()
    {
        if (billingSupportedEvent != null) billingSupportedEvent();
    }

    internal static void RaiseQueryInventorySucceeded(Inventory inventory)
    {
        if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(inventory);
    }

    internal static void RaisePurchaseSucceeded(Purchase purchase)
    {
        if (purchaseSucceededEvent != null) purchaseSucceededEvent(purchase);
    }

    internal static void RaisePurchaseFailed(int errorCode, string error)
    {
        if (purchaseFailedEvent != null) purchaseFailedEvent(errorCode, error);
    }

    internal static void RaiseConsumePurchaseSucceeded(Purchase purchase)
    {
        if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(purchase);
    }

    internal static void RaiseConsumePurchaseFailed(string error)
    {
        if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error);
    }
}
