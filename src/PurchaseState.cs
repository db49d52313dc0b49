/// <summary>
/// What the player bought last in the battle. GameplayGUI records the supercharged item bought
/// with diamonds before it refreshes the marketplace. It is the battle rules' MaxEnergyItem
/// (FJ.bct, the item ApplyUpgrades treats as fully levelled), which the start panel resets, so
/// the name forwards there.
/// </summary>
public static class PurchaseState
{
	public static EMarketplaceItem LastPurchasedItem
	{
		get { return BattleRules.MaxEnergyItem; }
		set { BattleRules.MaxEnergyItem = value; }
	}
}
