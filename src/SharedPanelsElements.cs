/// <summary>
/// Inspector holder for shared panel textures and sounds; MD.C fills only the textures.
/// </summary>
public class SharedPanelsElements : UnityEngine.MonoBehaviour
{
	//sound
	public UnityEngine.AudioClip m_sndUnlock;
	public UnityEngine.AudioClip m_sndUpgrade;
	public UnityEngine.AudioClip m_sndGoldReward;

	//currency tab
	public FastTexture[] m_texCurrencyBarPics;
	//powerup panel
	public FastTexture[] m_texPowerupPics;
	public FastTexture[] m_texPowerupsPanelPics;
	//battle resources
	public FastTexture[] m_texBattleResourcesPics;
	//purchase panel
	public FastTexture[] m_texPurchasePanelPics;
	//special offer panel
	public FastTexture m_texSpecialOfferTimerBox;
	public FastTexture m_texGiftPic;
}
