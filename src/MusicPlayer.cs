/*
 * Sets the attached AudioSource's volume to the default music volume on start.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour
{
    public void Start()
    {
        AudioSource audioSource = gameObject.GetComponent<AudioSource>();
        audioSource.volume = Global.Consts.Audio.Volume.DefaultMusic.dfh();
    }
}
