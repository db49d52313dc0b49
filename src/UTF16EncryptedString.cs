/// <summary>
/// GuiController's string holder: element names of the shop and shared panels, and the words of
/// the server event reports (event kind, action, state, currency). Like Texts and StringPool, its
/// fields keep their defaults and nothing is put in their place.
/// </summary>
public static class UTF16EncryptedString
{
	// Element names loaded through ElementLoader.GetElementFor.
	public static readonly string SharedPanels;
	public static readonly string Shop;

	// Words of the server event reports (MainServerCommunications.SendRequest).
	public static readonly string BattleStartBonus;
	public static readonly string Diamonds;
	public static readonly string EventName;
	public static readonly string GA;
	public static readonly string Gold;
	public static readonly string Sink;
	public static readonly string StartBestEvent;
	public static readonly string StartBetterEvent;
	public static readonly string StateInGame;
	public static readonly string UnlockSkill;
}
