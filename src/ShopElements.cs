/// <summary>
/// Shop texture arrays; MD fills all four, then calls D on one shop texture.
/// </summary>
public class ShopElements : UnityEngine.MonoBehaviour
{
	public FastTexture[] m_texShopTextures;
	public FastTexture[] m_texSmallUpgradeIcons;
	public FastTexture[] m_texBigUpgradeIcons;

	//shop item
	public FastTexture[] m_texShopItemPics;
}
