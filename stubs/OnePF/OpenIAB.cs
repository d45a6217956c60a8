// Stand-in for OpenIAB's OpenIAB: the billing calls. There is no store on this device, so it
// answers unpaid: a purchase raises purchaseFailedEvent. Only a test's own call can make one
// succeed, by setting testPaysNextPurchase.
using System.Collections.Generic;
using UnityEngine;

namespace OnePF
{
    public static class OpenIAB
    {
        /// <summary>Error code of a purchase that was not paid.</summary>
        const int BILLING_RESPONSE_RESULT_USER_CANCELED = 1;
        /// <summary>Error code of a call made before init.</summary>
        const int BILLING_RESPONSE_RESULT_SERVICE_UNAVAILABLE = 3;

        /// <summary>Set by a test: the next purchase is paid (then it resets).</summary>
        internal static bool testPaysNextPurchase;

        static readonly Dictionary<string, Dictionary<string, string>> mSkus = new Dictionary<string, Dictionary<string, string>>();
        static readonly List<Purchase> mOwned = new List<Purchase>();
        static Options mOptions;
        static int mOrders;

        /// <summary>Maps the game's sku to the store's sku for one store.</summary>
        public static void mapSku(string sku, string storeName, string storeSku)
        {
            Dictionary<string, string> store;
            if (!mSkus.TryGetValue(storeName, out store))
                mSkus[storeName] = store = new Dictionary<string, string>();
            store[sku] = storeSku;
        }

        /// <summary>Binds the billing service; it reports billing supported and, when the options
        /// ask for it, the inventory of owned purchases.</summary>
        public static void init(Options options)
        {
            mOptions = options ?? new Options();
            Debug.Log("OpenIAB init: billing service bound");
            OpenIABEventManager.RaiseBillingSupported();
            if (mOptions.checkInventory)
                OpenIABEventManager.RaiseQueryInventorySucceeded(new Inventory(mOwned));
        }

        /// <summary>
        /// Asks the store to sell sku. Unpaid (the answer on this device): purchaseFailedEvent.
        /// When a test set testPaysNextPurchase: purchaseSucceededEvent with a Purchase of sku,
        /// which stays owned until consumed.
        /// </summary>
        public static void purchaseProduct(string sku, string developerPayload = "")
        {
            if (mOptions == null)
            {
                OpenIABEventManager.RaisePurchaseFailed(BILLING_RESPONSE_RESULT_SERVICE_UNAVAILABLE, "billing service not bound: init was not called");
                return;
            }

            string store = OpenIAB_Android.STORE_GOOGLE;
            string storeSku = sku;
            Dictionary<string, string> skus;
            if (mSkus.TryGetValue(store, out skus) && skus.ContainsKey(sku))
                storeSku = skus[sku];

            if (!testPaysNextPurchase)
            {
                Debug.Log("OpenIAB purchase " + storeSku + ": not paid");
                OpenIABEventManager.RaisePurchaseFailed(BILLING_RESPONSE_RESULT_USER_CANCELED, "purchase of " + sku + " not paid");
                return;
            }

            testPaysNextPurchase = false;
            mOrders++;
            Purchase purchase = new Purchase(sku, "order." + mOrders);
            mOwned.Add(purchase);
            Debug.Log("OpenIAB purchase " + storeSku + ": paid");
            OpenIABEventManager.RaisePurchaseSucceeded(purchase);
        }

        /// <summary>Uses up an owned purchase so the product can be bought again.</summary>
        public static void consumeProduct(Purchase purchase)
        {
            if (purchase == null || !mOwned.Remove(purchase))
            {
                OpenIABEventManager.RaiseConsumePurchaseFailed("consume: not an owned purchase");
                return;
            }
            OpenIABEventManager.RaiseConsumePurchaseSucceeded(purchase);
        }

        /// <summary>Releases the billing service; purchases fail until init is called again.</summary>
        public static void unbindService()
        {
            mOptions = null;
        }
    }
}
