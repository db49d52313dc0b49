// Stand-in for Prime31's StoreKit (iOS in-app purchase) plug-in: StoreKitManager, the settings and
// events through which the App Store answers StoreKitBinding's calls. StoreKitBinding raises them at
// once, inside the call.
using System;
using System.Collections.Generic;

public static class StoreKitManager
{
    /// <summary>When false, a paid transaction comes through productPurchaseAwaitingConfirmationEvent
    /// and stays pending until StoreKitBinding.finishPendingTransaction.</summary>
    public static bool autoConfirmTransactions = true;

    public static event Action<List<StoreKitProduct>> productListReceivedEvent;
    public static event Action<StoreKitTransaction> purchaseSuccessfulEvent;
    public static event Action<string> purchaseFailedEvent;
    public static event Action<string> purchaseCancelledEvent;
    public static event Action<StoreKitTransaction> productPurchaseAwaitingConfirmationEvent;

    internal static void RaiseProductListReceived(List<StoreKitProduct> products) { productListReceivedEvent?.Invoke(products); }
    internal static void RaisePurchaseSuccessful(StoreKitTransaction transaction) { purchaseSuccessfulEvent?.Invoke(transaction); }
    internal static void RaisePurchaseFailed(string error) { purchaseFailedEvent?.Invoke(error); }
    internal static void RaiseProductPurchaseAwaitingConfirmation(StoreKitTransaction transaction) { productPurchaseAwaitingConfirmationEvent?.Invoke(transaction); }
}
