// Stand-in for Prime31's Google Play billing plug-in (GoogleIAB, GoogleIABManager, GooglePurchase,
// GoogleSkuInfo): a store where this user owns nothing and no purchase is paid. Only the native
// side's callbacks on GoogleIABManager, played by tests, can own a product or list prices. Not the
// plug-in.
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace Prime31
{
    public class GooglePurchase
    {
        public string productId;

        public override string ToString()
        {
            return productId;
        }
    }

    public class GoogleSkuInfo
    {
        public string productId;
        public string price;
    }

    public class GoogleInventory
    {
        public List<GooglePurchase> purchases = new List<GooglePurchase>();
        public List<GoogleSkuInfo> skus = new List<GoogleSkuInfo>();
    }

    public static class GoogleIAB
    {
        private static GoogleIABManager store
        {
            get { return AbstractManager.instance<GoogleIABManager>(); }
        }

        /// <summary>
        /// The answer is raised before this call returns; the plug-in connects to the Google Play
        /// billing service and reports later through a native callback.
        /// </summary>
        public static void init(string publicKey)
        {
            if (string.IsNullOrEmpty(publicKey))
                store.billingNotSupported("Billing needs the app's public key");
            else
                store.billingSupported(string.Empty);
        }

        /// <summary>
        /// The skus argument is ignored. The inventory lists only owned purchases and no sku
        /// details, whereas the plug-in asks Google Play for the details of the skus passed in.
        /// </summary>
        public static void queryInventory(string[] skus)
        {
            if (!store.m_supported)
            {
                store.queryInventoryFailed("Billing is not set up");
                return;
            }
            GoogleInventory inventory = new GoogleInventory();
            inventory.purchases.AddRange(store.m_owned.Values);
            store.queryInventorySucceeded(JsonMapper.ToJson(inventory));
        }

        /// <summary>
        /// Every branch ends in purchaseFailed before this call returns; the plug-in's
        /// purchaseProduct opens the Google Play purchase flow instead.
        /// </summary>
        public static void purchaseProduct(string sku)
        {
            if (!store.m_supported)
                store.purchaseFailed(JsonMapper.ToJson(new { result = "Billing service unavailable", response = 3 }));
            else if (!string.IsNullOrEmpty(sku) && store.m_owned.ContainsKey(sku))
                store.purchaseFailed(JsonMapper.ToJson(new { result = "Item already owned", response = 7 }));
            else
                store.purchaseFailed(JsonMapper.ToJson(new { result = "Payment not completed for " + sku, response = 6 }));
        }

        public static void consumeProduct(string sku)
        {
            GooglePurchase purchase;
            if (sku != null && store.m_owned.TryGetValue(sku, out purchase))
                store.consumePurchaseSucceeded(JsonMapper.ToJson(purchase));
            else
                store.consumePurchaseFailed("Item not owned: " + sku);
        }
    }

    public class GoogleIABManager : AbstractManager
    {
        public static event Action billingSupportedEvent;
        public static event Action<string> billingNotSupportedEvent;
        public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
        public static event Action<string> queryInventoryFailedEvent;
        public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
        public static event Action<GooglePurchase> purchaseSucceededEvent;
        public static event Action<string, int> purchaseFailedEvent;
        public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
        public static event Action<string> consumePurchaseFailedEvent;

        // The store's side for this user.
        internal bool m_supported;
        internal readonly Dictionary<string, GooglePurchase> m_owned = new Dictionary<string, GooglePurchase>();

        // Native callbacks: one string each, JSON where the store sends data.
        public void billingSupported(string empty)
        {
            m_supported = true;
            if (billingSupportedEvent != null)
                billingSupportedEvent();
        }

        public void billingNotSupported(string error)
        {
            m_supported = false;
            if (billingNotSupportedEvent != null)
                billingNotSupportedEvent(error);
        }

        public void queryInventorySucceeded(string json)
        {
            GoogleInventory inventory = JsonMapper.ToObject<GoogleInventory>(json);
            foreach (GooglePurchase purchase in inventory.purchases)
                m_owned[purchase.productId] = purchase;
            if (queryInventorySucceededEvent != null)
                queryInventorySucceededEvent(inventory.purchases, inventory.skus);
        }

        public void queryInventoryFailed(string error)
        {
            if (queryInventoryFailedEvent != null)
                queryInventoryFailedEvent(error);
        }

        public void purchaseSucceeded(string json)
        {
            GooglePurchase purchase = JsonMapper.ToObject<GooglePurchase>(json);
            m_owned[purchase.productId] = purchase;
            if (purchaseSucceededEvent != null)
                purchaseSucceededEvent(purchase);
        }

        public void purchaseFailed(string json)
        {
            JsonData failure = JsonMapper.ToObject(json);
            if (purchaseFailedEvent != null)
                purchaseFailedEvent((string)failure["result"], (int)failure["response"]);
        }

        public void consumePurchaseSucceeded(string json)
        {
            GooglePurchase purchase = JsonMapper.ToObject<GooglePurchase>(json);
            m_owned.Remove(purchase.productId);
            if (consumePurchaseSucceededEvent != null)
                consumePurchaseSucceededEvent(purchase);
        }

        public void consumePurchaseFailed(string error)
        {
            if (consumePurchaseFailedEvent != null)
                consumePurchaseFailedEvent(error);
        }
    }
}
