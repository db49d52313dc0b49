/*
 * Unity component holding inspector-assigned day-marker textures and one reward image.
 */
using UnityEngine;

public class DailyRewardPanelElements : MonoBehaviour
{
    public FastTexture[] m_texDayMarkers;
    public FastTexture m_texRewardGirl;
}
