/*
 * Unity component holding inspector-assigned textures for achievement groups, empty, progress and
 * flag.
 */
using UnityEngine;

public class AchievementsElements : MonoBehaviour
{
	public FastTexture[] m_texGroups;
	public FastTexture m_texEmpty;
	public FastTexture m_texProgress;
	public FastTexture m_texFlag;
}
