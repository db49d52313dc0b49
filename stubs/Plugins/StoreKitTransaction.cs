// Stand-in for Prime31's StoreKit (iOS in-app purchase) plug-in: StoreKitTransaction, one paid
// transaction. Only a test's own success (StoreKitBinding.TestCompleteNextPurchase) makes one.

public class StoreKitTransaction
{
    public string productIdentifier { get; private set; }
    public string transactionIdentifier { get; private set; }
    public string base64EncodedTransactionReceipt { get; private set; }

    internal StoreKitTransaction(string productIdentifier, string transactionIdentifier, string base64EncodedTransactionReceipt)
    {
        this.productIdentifier = productIdentifier;
        this.transactionIdentifier = transactionIdentifier;
        this.base64EncodedTransactionReceipt = base64EncodedTransactionReceipt;
    }

    public override string ToString()
    {
        return string.Format("<StoreKitTransaction> ID: {0}, transactionIdentifier: {1}", productIdentifier, transactionIdentifier);
    }
}
