// Stand-in for the Unity engine's AudioClip, AudioSource and AudioListener (engine not available here;
// nothing is heard, no console lines).
namespace UnityEngine
{
    /// <summary>A sound; a blank placeholder here.</summary>
    public class AudioClip : Object
    {
        public static AudioClip Create(string i_Name, int i_LengthSamples, int i_Channels, int i_Frequency, bool i_Stream)
        {
            return new AudioClip { name = i_Name };
        }
    }

    /// <summary>Plays clips. The host can read OneShotCount and LastOneShot.</summary>
    public class AudioSource : Behaviour
    {
        /// <summary>How many PlayOneShot calls were made (for the host).</summary>
        public int OneShotCount;

        /// <summary>The clip of the last PlayOneShot (for the host).</summary>
        public AudioClip LastOneShot;

        public AudioClip clip { get; set; }

        public bool loop { get; set; }

        public bool mute { get; set; }

        public bool isPlaying { get; private set; }

        /// <summary>The play position in seconds; stays 0 here.</summary>
        public float time
        {
            get { return 0f; }
        }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip i_Clip)
        {
            PlayOneShot(i_Clip, 1f);
        }

        public void PlayOneShot(AudioClip i_Clip, float i_VolumeScale)
        {
            OneShotCount++;
            LastOneShot = i_Clip;
        }
    }

    /// <summary>The ears of the scene; pause applies to all sound.</summary>
    public class AudioListener : Behaviour
    {
        private static bool m_Pause;

        static AudioListener()
        {
            Host.Resetting += () => m_Pause = false;
        }

        public static bool pause
        {
            get { return m_Pause; }
            set { m_Pause = value; }
        }
    }
}
