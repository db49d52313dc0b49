// Stand-in for Prime31's Google In-App Billing plug-in: GoogleSkuInfo, the store's details of one
// product. The device is offline, so a product carries its id and no price (empty text).

public class GoogleSkuInfo
{
    public string productId { get; private set; }
    public string price { get; private set; }

    internal GoogleSkuInfo(string productId, string price)
    {
        this.productId = productId;
        this.price = price;
    }
}
