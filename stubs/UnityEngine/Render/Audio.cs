// Stand-in for UnityEngine.AudioSource, AudioClip, AudioListener and AudioRolloffMode: play state kept, no sound made.
namespace UnityEngine
{
    public enum AudioRolloffMode
    {
        Logarithmic = 0,
        Linear = 1
    }

    public sealed class AudioClip : Object
    {
        // Seconds; a blank placeholder clip has none and plays until stopped.
        internal float m_Length;

        public float length
        {
            get { return m_Length; }
        }
    }

    public sealed class AudioListener : Behaviour
    {
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public bool playOnAwake = true;
        public bool ignoreListenerVolume;
        public AudioRolloffMode rolloffMode = AudioRolloffMode.Logarithmic;
        public float maxDistance = 500f;
        public float dopplerLevel = 1f;
        private bool m_Playing;
        // Playback position when play (re)started, and the clock then.
        private float m_Time;
        private float m_Stamp;
        private float m_OneShotEnd;

        private float Elapsed
        {
            get { return Time.time - m_Stamp; }
        }

        // A clip with a length stops by itself once played through, unless it loops.
        private bool RunOut()
        {
            if (!m_Playing || loop || clip == null || clip.length <= 0f)
            {
                return false;
            }
            if (m_Time + Elapsed < clip.length)
            {
                return false;
            }
            m_Playing = false;
            m_Time = 0f;
            return true;
        }

        public bool isPlaying
        {
            get { return (m_Playing && !RunOut()) || Time.time < m_OneShotEnd; }
        }

        public float time
        {
            get
            {
                if (!m_Playing || RunOut())
                {
                    return m_Time;
                }
                float t = m_Time + Elapsed;
                return loop && clip != null && clip.length > 0f ? t % clip.length : t;
            }
            set
            {
                m_Time = value;
                m_Stamp = Time.time;
            }
        }

        public void Play()
        {
            m_Playing = true;
            m_Stamp = Time.time;
        }

        // A one-shot plays beside the source's own clip, for its clip's length.
        public void PlayOneShot(AudioClip oneShot)
        {
            if (oneShot != null)
            {
                m_OneShotEnd = Mathf.Max(m_OneShotEnd, Time.time + oneShot.length);
            }
        }

        public void Pause()
        {
            if (m_Playing && !RunOut())
            {
                m_Time = time;
                m_Playing = false;
            }
            m_OneShotEnd = 0f;
        }

        public void Stop()
        {
            m_Playing = false;
            m_OneShotEnd = 0f;
            m_Time = 0f;
        }
    }
}
