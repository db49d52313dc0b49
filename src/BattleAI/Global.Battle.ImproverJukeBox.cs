/*
 * JUKEbox is a fixed-size array of LD cues that fills from index zero, and it can refuse new cues
 * once a flag is set. RewindJukeReel resets both the count and the flag from looked-up values. LD
 * is a cue that holds a place, a time at that place and a KD state, which the constructor sets
 * from a lookup.
 */
using A;

namespace BattleAI
{
  internal sealed class JUKEbox
  {
    /// <summary>
    /// The array is never grown, so the count must stay below the length given at construction or
    /// the write in PutInAlbum throws.
    /// </summary>
    LD[] jukeboxAlbum;
    uint soundsAvail;
    bool jukingIsStopped;

    public JUKEbox()
    {
      // The default size comes from a lookup; the other constructor takes the size directly.
      jukeboxAlbum = new LD[(uint)VQ.C(6568)];
    }

    public JUKEbox(uint size)
    {
      jukeboxAlbum = new LD[size];
    }

    /// <summary>
    /// While jukingIsStopped is set, cues are dropped without a trace; otherwise each cue goes to
    /// slot soundsAvail, which then advances by a looked-up step.
    /// </summary>
    public void PutInAlbum(LD cue)
    {
      if (jukingIsStopped)
      {
        return;
      }

      jukeboxAlbum[soundsAvail] = cue;
      soundsAvail += (uint)VQ.C(6552);
    }

    public LD CurrentSoundFX()
    {
      // Reads the last added cue, or null when nothing has been added.
      return soundsAvail == 0 ? null : jukeboxAlbum[soundsAvail - 1];
    }

    public void StopJuking()
    {
      jukingIsStopped = VQ.C(6556) != 0;
    }

    /// <summary>
    /// Slots above the reset count keep their old cues, but CurrentSoundFX only reads below the
    /// count, so they are not seen.
    /// </summary>
    public void RewindJukeReel()
    {
      soundsAvail = (uint)VQ.C(6560);
      jukingIsStopped = VQ.C(6564) != 0;
    }
  }

  public class LD
  {
    protected KD m_state;
    protected ZP m_place;
    /// <summary>
    /// Any LD made through its constructor gets its time from the argument, so this initializer
    /// only stands when a subclass bypasses that path.
    /// </summary>
    protected XP m_timeAtPlace = XP.D(VQ.cte(6572));

    public ZP Place
    {
      get => m_place;
      set => m_place = value;
    }

    public XP TimeAtPlace
    {
      get => m_timeAtPlace;
      set => m_timeAtPlace = value;
    }

    public KD State => m_state;

    public LD(ZP place, XP timeAtPlace)
    {
      m_place = place;
      m_timeAtPlace = timeAtPlace;
      m_state = (KD)VQ.C(6576);
    }

    public enum KD
    {
      Pending,
      Active,
      Done,
    }
  }
}
