/// <summary>
/// Two mission texture arrays, each filled by MD through FastTexture.C.
/// </summary>
public class MissionsPanelElements : UnityEngine.MonoBehaviour
{
	//mission
	public FastTexture[] m_texMissionsPanelPics;
	public FastTexture[] m_texMissionProgressPics;
}
