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
}
