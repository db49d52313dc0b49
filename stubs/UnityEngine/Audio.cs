// Stand-in for the Unity engine's audio (AudioClip, AudioSettings, AudioSource): keeps state, plays nothing.
// A clip lasts `length` seconds of game time (Time.time); a looping source plays until stopped.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>Length in seconds (0 unless set: a silent clip ends as soon as it starts).</summary>
        public float length { get; set; }

        /// <summary>A silent clip of lengthSamples samples at frequency samples a second.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public static class AudioSettings
    {
        /// <summary>The mixer's output rate in samples a second.</summary>
        public static int outputSampleRate => 44100;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;

        private bool playing;
        private bool paused;
        private float startedAt;
        private float pausedAt;
        private float startOffset;

        /// <summary>The clips started with PlayOneShot, in order (none is ever heard).</summary>
        public System.Collections.Generic.List<AudioClip> OneShots { get; } = new System.Collections.Generic.List<AudioClip>();

        /// <summary>Playback position in seconds.</summary>
        public float time
        {
            get => !playing ? startOffset : paused ? pausedAt - startedAt : Time.time - startedAt;
            set
            {
                if (!playing) { startOffset = value; return; }
                float now = paused ? pausedAt : Time.time;
                startedAt = now - value;
            }
        }

        public bool isPlaying
        {
            get
            {
                if (!playing || paused) return false;
                if (loop) return true;
                return clip != null && Time.time - startedAt < clip.length;
            }
        }

        public void Play()
        {
            if (paused && playing) { startedAt += Time.time - pausedAt; paused = false; return; }
            playing = true;
            paused = false;
            startedAt = Time.time - startOffset;
            startOffset = 0f;
        }

        public void Pause()
        {
            if (!playing || paused) return;
            paused = true;
            pausedAt = Time.time;
        }

        public void Stop()
        {
            playing = false;
            paused = false;
        }

        public void PlayOneShot(AudioClip clip) { OneShots.Add(clip); }
    }
}
