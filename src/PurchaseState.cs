/// <summary>
/// What the player bought last in the battle. GameplayGUI records the supercharged item bought
/// with diamonds before it refreshes the marketplace.
/// </summary>
public static class PurchaseState
{
	public static EMarketplaceItem LastPurchasedItem { get; set; }
}
