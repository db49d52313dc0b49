// Stand-in for Prime31's Google In-App Billing plug-in: GoogleIAB, the calls into the Play store.
// The device is offline and unpaid: the licence-key check in init always refuses (billing not
// supported); a product query answers the ids asked for with no price; a purchase always ends in
// purchaseFailedEvent and credits nothing. Only a test's own call to TestCompleteNextPurchase makes
// the next purchase succeed; the program never calls it. Answers come at once, inside the call.
using System.Collections.Generic;

public static class GoogleIAB
{
    // Play billing response code BILLING_UNAVAILABLE.
    private const int BillingUnavailable = 3;
    // Play billing response code ITEM_NOT_OWNED.
    private const int ItemNotOwned = 8;

    private static bool _completeNextPurchase;
    private static int _testOrderCount;
    // Purchases made through the test hook and not yet consumed, as the store keeps them.
    private static readonly List<GooglePurchase> _owned = new List<GooglePurchase>();

    /// <summary>
    /// Test hook, never called by the program: the next purchaseProduct succeeds (awaiting
    /// verification, then purchaseSucceededEvent) and the product stays owned until consumed.
    /// </summary>
    public static void TestCompleteNextPurchase()
    {
        _completeNextPurchase = true;
    }

    public static void init(string publicKey)
    {
        GoogleIABManager.RaiseBillingNotSupported("Billing service unavailable on device. (response: " + BillingUnavailable + ")");
    }

    public static void queryInventory(string[] skus)
    {
        List<GooglePurchase> purchases = new List<GooglePurchase>();
        List<GoogleSkuInfo> skuInfos = new List<GoogleSkuInfo>();
        foreach (string sku in skus)
        {
            if (sku == null)
                continue;
            skuInfos.Add(new GoogleSkuInfo(sku, string.Empty));
            foreach (GooglePurchase purchase in _owned)
            {
                if (purchase.productId == sku)
                    purchases.Add(purchase);
            }
        }
        GoogleIABManager.RaiseQueryInventorySucceeded(purchases, skuInfos);
    }

    public static void purchaseProduct(string sku, string developerPayload)
    {
        if (!_completeNextPurchase)
        {
            GoogleIABManager.RaisePurchaseFailed("Billing service unavailable on device.", BillingUnavailable);
            return;
        }
        _completeNextPurchase = false;
        _testOrderCount++;
        GooglePurchase purchase = new GooglePurchase("TEST." + _testOrderCount, sku, developerPayload, string.Empty);
        _owned.Add(purchase);
        GoogleIABManager.RaisePurchaseCompleteAwaitingVerification(purchase.orderId, developerPayload);
        GoogleIABManager.RaisePurchaseSucceeded(purchase);
    }

    public static void consumeProduct(string sku)
    {
        GooglePurchase purchase = _owned.Find(p => p.productId == sku);
        if (purchase == null)
        {
            GoogleIABManager.RaiseConsumePurchaseFailed("Item not owned: " + sku + " (response: " + ItemNotOwned + ")");
            return;
        }
        _owned.Remove(purchase);
        GoogleIABManager.RaiseConsumePurchaseSucceeded(purchase);
    }

    public static void consumeProducts(string[] skus)
    {
        foreach (string sku in skus)
            consumeProduct(sku);
    }
}
