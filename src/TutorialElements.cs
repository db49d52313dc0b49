/// <summary>
/// Tutorial textures; MD fills every FastTexture field, the arrays through FastTexture.C, but never
/// sets the Texture2D highlights array.
/// </summary>
public class TutorialElements : UnityEngine.MonoBehaviour
{
	//highlights
	public FastTexture m_texHandFloating;
	public FastTexture m_texHandTouching;
	public FastTexture[] m_texNarrators;
	public FastTexture[] m_texTextBoxes;
	public FastTexture m_texOrderArrow;
	public FastTexture m_texSkip;
	public FastTexture m_texFastFwd;

	public UnityEngine.Texture2D[] m_tex2DTutorialHighlights;
}
