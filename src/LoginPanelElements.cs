/// <summary>
/// Holds the login panel textures; MD's LoginPanelElements overload fills all eight of these fields
/// from keyed values.
/// </summary>
public class LoginPanelElements : UnityEngine.MonoBehaviour
{
	//login
	public FastTexture m_texLoginFacebook;
	public FastTexture m_texLoginTwitter;
	public FastTexture m_texConnectedFacebook;
	public FastTexture m_texConnectedTwitter;
	public FastTexture m_texDiamond;
	public FastTexture m_texShield;
	public FastTexture m_texSmile;
	public FastTexture m_texPic;
}
