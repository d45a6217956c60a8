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

        /// <summary>Set by a test: the next purchase is paid (then it resets).</summary>
        internal static bool testPaysNextPurchase;

        // The store's sku of each game sku, for each store.
        static readonly Dictionary<string, Dictionary<string, string>> mSkus = new Dictionary<string, Dictionary<string, string>>();

        public static void mapSku(string sku, string storeName, string storeSku)
        {
            Dictionary<string, string> store;
            if (!mSkus.TryGetValue(storeName, out store))
                mSkus[storeName] = store = new Dictionary<string, string>();
            store[sku] = storeSku;
        }

        /// <summary>Binds the billing service, which reports billing supported.</summary>
        public static void init(Options options)
        {
            Debug.Log("OpenIAB init: billing service bound");
            OpenIABEventManager.RaiseBillingSupported();
        }

        /// <summary>
        /// Asks the store (Google Play, the game's store) to sell sku. Unpaid (the answer on this
        /// device): purchaseFailedEvent. When a test set testPaysNextPurchase:
        /// purchaseSucceededEvent with a Purchase of sku.
        /// </summary>
        public static void purchaseProduct(string sku, string developerPayload)
        {
            Dictionary<string, string> skus;
            string storeSku = mSkus.TryGetValue(OpenIAB_Android.STORE_GOOGLE, out skus) && skus.ContainsKey(sku) ? skus[sku] : sku;

            if (!testPaysNextPurchase)
            {
                Debug.Log("OpenIAB purchase " + storeSku + ": not paid");
                OpenIABEventManager.RaisePurchaseFailed(BILLING_RESPONSE_RESULT_USER_CANCELED, "purchase of " + sku + " not paid");
                return;
            }

            testPaysNextPurchase = false;
            Debug.Log("OpenIAB purchase " + storeSku + ": paid");
            OpenIABEventManager.RaisePurchaseSucceeded(new Purchase(sku));
        }

        /// <summary>Uses up a bought purchase so the product can be bought again.</summary>
        public static void consumeProduct(Purchase purchase)
        {
            OpenIABEventManager.RaiseConsumePurchaseSucceeded(purchase);
        }

        /// <summary>Releases the billing service; with no store behind it there is nothing to release.</summary>
        public static void unbindService()
        {
        }
    }
}
