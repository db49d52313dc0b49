// Stand-in for Prime31's StoreKit (iOS in-app purchase) plug-in: StoreKitBinding, the calls into the
// App Store. The device is offline and unpaid: a product request answers the ids asked for with no
// price; a purchase always ends in purchaseFailedEvent and credits nothing. Only a test's own call
// to TestCompleteNextPurchase makes the next purchase succeed; the program never calls it. Answers
// come at once, inside the call.
using System.Collections.Generic;

public static class StoreKitBinding
{
    private static bool _completeNextPurchase;
    private static int _testTransactionCount;

    /// <summary>
    /// Test hook, never called by the program: the next purchaseProduct succeeds, through
    /// productPurchaseAwaitingConfirmationEvent when StoreKitManager.autoConfirmTransactions is
    /// false, else through purchaseSuccessfulEvent.
    /// </summary>
    public static void TestCompleteNextPurchase()
    {
        _completeNextPurchase = true;
    }

    public static void requestProductData(string[] productIdentifiers)
    {
        List<StoreKitProduct> products = new List<StoreKitProduct>();
        foreach (string id in productIdentifiers)
        {
            if (id != null)
                products.Add(new StoreKitProduct(id, string.Empty));
        }
        StoreKitManager.RaiseProductListReceived(products);
    }

    public static void purchaseProduct(string productIdentifier, int quantity)
    {
        if (!_completeNextPurchase)
        {
            StoreKitManager.RaisePurchaseFailed("Cannot connect to iTunes Store");
            return;
        }
        _completeNextPurchase = false;
        _testTransactionCount++;
        StoreKitTransaction transaction = new StoreKitTransaction(productIdentifier, "TEST." + _testTransactionCount, string.Empty);
        if (StoreKitManager.autoConfirmTransactions)
        {
            StoreKitManager.RaisePurchaseSuccessful(transaction);
        }
        else
        {
            StoreKitManager.RaiseProductPurchaseAwaitingConfirmation(transaction);
        }
    }

    /// <summary>Closes a transaction; there is nothing to close on an unpaid device.</summary>
    public static void finishPendingTransaction(string transactionIdentifier)
    {
    }
}
