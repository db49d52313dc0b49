// Stand-in for Prime31's Google In-App Billing plug-in: GoogleIABManager, the events through which
// the Play store answers GoogleIAB's calls. GoogleIAB raises them at once, inside the call.
using System;
using System.Collections.Generic;

/// <summary>
/// A plain static class here, unlike the plug-in's manager, which is a MonoBehaviour that receives
/// the store's native answers; handlers subscribe to the same static events either way.
/// </summary>
public static class GoogleIABManager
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

    internal static void RaiseBillingSupported() { billingSupportedEvent?.Invoke(); }
    internal static void RaiseBillingNotSupported(string error) { billingNotSupportedEvent?.Invoke(error); }
    internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { queryInventorySucceededEvent?.Invoke(purchases, skus); }
    internal static void RaiseQueryInventoryFailed(string error) { queryInventoryFailedEvent?.Invoke(error); }
    internal static void RaisePurchaseCompleteAwaitingVerification(string orderId, string developerPayload) { purchaseCompleteAwaitingVerificationEvent?.Invoke(orderId, developerPayload); }
    internal static void RaisePurchaseSucceeded(GooglePurchase purchase) { purchaseSucceededEvent?.Invoke(purchase); }
    internal static void RaisePurchaseFailed(string error, int response) { purchaseFailedEvent?.Invoke(error, response); }
    internal static void RaiseConsumePurchaseSucceeded(GooglePurchase purchase) { consumePurchaseSucceededEvent?.Invoke(purchase); }
    internal static void RaiseConsumePurchaseFailed(string error) { consumePurchaseFailedEvent?.Invoke(error); }
}
