/// <summary>
/// Marketplace textures; MD fills both arrays through FastTexture.C and both single textures
/// directly.
/// </summary>
public class MarketplaceElements : UnityEngine.MonoBehaviour
{
	public FastTexture m_texMarketplacePanel;
	public FastTexture m_texMarketplaceItemLocked;
	public FastTexture[] m_texAllMarketplaceItems;
	public FastTexture[] m_texAllMarketplacePriceTags;
}
