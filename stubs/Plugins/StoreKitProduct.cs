// Stand-in for Prime31's StoreKit (iOS in-app purchase) plug-in: StoreKitProduct, the store's
// details of one product. The device is offline, so a product carries its id and no price (empty).

public class StoreKitProduct
{
    public string productIdentifier { get; private set; }
    public string formattedPrice { get; private set; }

    internal StoreKitProduct(string productIdentifier, string formattedPrice)
    {
        this.productIdentifier = productIdentifier;
        this.formattedPrice = formattedPrice;
    }
}
