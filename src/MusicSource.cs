using A;
using UnityEngine;

public class MusicSource
{
    private AudioSource source;

    public AudioSource Source
    {
        get { return source; }
        set { source = value; }
    }

    public XP Volume
    {
        get { return (XP)source.volume; }
        // The value is converted with dfh before it is given to the AudioSource.
        set { source.volume = value.dfh(); }
    }

    /// <summary>
    /// The screen fader's name for Volume (SI fades the music with it).
    /// </summary>
    public XP C
    {
        get { return Volume; }
        set { Volume = value; }
    }
}
