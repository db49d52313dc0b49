// Stand-in for Prime31's Google In-App Billing plug-in: GooglePurchase, one purchase the Play
// store reports as owned. Only a test's own success (GoogleIAB.TestCompleteNextPurchase) makes one.

public class GooglePurchase
{
    public string orderId { get; private set; }
    public string productId { get; private set; }
    public string developerPayload { get; private set; }
    public string signature { get; private set; }

    internal GooglePurchase(string orderId, string productId, string developerPayload, string signature)
    {
        this.orderId = orderId;
        this.productId = productId;
        this.developerPayload = developerPayload;
        this.signature = signature;
    }

    public override string ToString()
    {
        return string.Format("<GooglePurchase> orderId: {0}, productId: {1}, developerPayload: {2}", orderId, productId, developerPayload);
    }
}
