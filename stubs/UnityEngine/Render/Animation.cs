// Stand-in for UnityEngine.Animation, AnimationState, AnimationClip, WrapMode and QueueMode: which clips play and their time; nothing moves.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only Default, Once and Loop exist here, while Unity's WrapMode also has Clamp, PingPong and
    /// ClampForever.
    /// </summary>
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Loop = 2
    }

    public enum QueueMode
    {
        CompleteOthers = 0,
        PlayNow = 2
    }

    public sealed class AnimationClip : Object
    {
        // Seconds; a blank placeholder clip has none and plays until stopped.
        internal float m_Length;

        public float length
        {
            get { return m_Length; }
        }
    }

    public sealed class AnimationState
    {
        private readonly AnimationClip m_Clip;
        private readonly string m_Name;
        private bool m_Enabled;
        // Time when last set, the clock then, and the clock at which a queued play begins.
        private float m_Time;
        private float m_Stamp;
        private float m_StartAt;
        private float m_Speed = 1f;
        public WrapMode wrapMode;
        public int layer;

        internal AnimationState(AnimationClip clip, string name)
        {
            m_Clip = clip;
            m_Name = name;
        }

        internal AnimationState Copy()
        {
            return (AnimationState)MemberwiseClone();
        }

        internal string Name
        {
            get { return m_Name; }
        }

        public AnimationClip clip
        {
            get { return m_Clip; }
        }

        public float length
        {
            get { return m_Clip == null ? 0f : m_Clip.length; }
        }

        /// <summary>
        /// Both speed and time can only be set in this stub, while Unity's AnimationState lets both
        /// be read.
        /// </summary>
        public float speed
        {
            set
            {
                m_Time = Current();
                m_Stamp = Time.time;
                m_Speed = value;
            }
        }

        public float time
        {
            set
            {
                m_Time = value;
                m_Stamp = Time.time;
            }
        }

        // Whether the state plays now (a queued one waits for its start; a played-through one has stopped).
        internal bool Playing
        {
            get
            {
                Current();
                return m_Enabled && Time.time >= m_StartAt;
            }
        }

        internal bool Enabled
        {
            get
            {
                Current();
                return m_Enabled;
            }
        }

        private bool Loops
        {
            get { return wrapMode == WrapMode.Loop; }
        }

        // The time now; a Once state found played through stops and rewinds here.
        private float Current()
        {
            if (!m_Enabled)
            {
                return m_Time;
            }
            float now = Time.time;
            float from = Mathf.Max(m_Stamp, m_StartAt);
            float t = now > from ? m_Time + (now - from) * m_Speed : m_Time;
            float len = length;
            if (len <= 0f)
            {
                return t;
            }
            if (Loops)
            {
                return t - (float)System.Math.Floor(t / len) * len;
            }
            if ((m_Speed >= 0f && t >= len) || (m_Speed < 0f && t <= 0f))
            {
                m_Enabled = false;
                m_Time = 0f;
                return 0f;
            }
            return t;
        }

        // The clock at which this state stops by itself, or +infinity.
        internal float EndTime
        {
            get
            {
                float len = length;
                if (!Enabled || len <= 0f || m_Speed == 0f || Loops)
                {
                    return float.PositiveInfinity;
                }
                float left = m_Speed > 0f ? (len - m_Time) / m_Speed : m_Time / -m_Speed;
                return Mathf.Max(m_Stamp, m_StartAt) + left;
            }
        }

        internal void Start(float at)
        {
            m_Time = Current();
            m_Stamp = Time.time;
            m_StartAt = at;
            m_Enabled = true;
        }

        // Stopping rewinds, as in Unity.
        internal void Halt()
        {
            m_Enabled = false;
            m_Time = 0f;
            m_StartAt = 0f;
        }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        private AnimationClip m_Clip;
        private List<AnimationState> m_States = new List<AnimationState>();
        // Instance id of the component the state list belongs to; a clone made by Instantiate takes its own copy.
        private int m_StatesOwner;
        private WrapMode m_WrapMode;
        // The missing art's clip lengths in seconds, as a scene gives them (add PATH Animation lengths=knock:1.5;jump:0.8).
        private Dictionary<string, object> lengths = null;

        private List<AnimationState> States
        {
            get
            {
                if (m_StatesOwner != GetInstanceID())
                {
                    m_States = m_States.ConvertAll(s => s.Copy());
                    m_StatesOwner = GetInstanceID();
                }
                return m_States;
            }
        }

        // On a placeholder object (missing art) a clip asked for by name is made blank.
        private AnimationState Find(string name)
        {
            foreach (AnimationState s in States)
            {
                if (s.Name == name)
                {
                    return s;
                }
            }
            // Unity's indexer gives null for a name that has no state, but this stub makes one up
            // on a placeholder object.
            if (name != null && m_GameObject != null && m_GameObject.m_Placeholder)
            {
                AnimationClip blank = new AnimationClip();
                blank.name = name;
                blank.m_Length = lengths != null && lengths.ContainsKey(name) ? System.Convert.ToSingle(lengths[name]) : 0f;
                AnimationState s = new AnimationState(blank, name);
                s.wrapMode = m_WrapMode;
                States.Add(s);
                return s;
            }
            return null;
        }

        public AnimationState this[string name]
        {
            get { return Find(name); }
        }

        // A placeholder's default clip is the blank "Take 001".
        public AnimationClip clip
        {
            // This property is get-only here, while Unity's Animation.clip can also be set.
            get
            {
                if (m_Clip == null && m_GameObject != null && m_GameObject.m_Placeholder)
                {
                    m_Clip = Find("Take 001").clip;
                }
                return m_Clip;
            }
        }

        // As in Unity, setting it sets every state's wrap mode.
        public WrapMode wrapMode
        {
            // This property is set-only here, while Unity's Animation.wrapMode can also be read.
            set
            {
                m_WrapMode = value;
                foreach (AnimationState s in States)
                {
                    s.wrapMode = value;
                }
            }
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState s in States)
                {
                    if (s.Playing)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public bool IsPlaying(string name)
        {
            AnimationState s = Find(name);
            return s != null && s.Playing;
        }

        public AnimationClip GetClip(string name)
        {
            AnimationState s = Find(name);
            return s == null ? null : s.clip;
        }

        public int GetClipCount()
        {
            return States.Count;
        }

        public bool Play()
        {
            AnimationClip c = clip;
            return c != null && Play(c.name);
        }

        // Stops the others of its layer; the state itself goes on from where it is, as in Unity.
        public bool Play(string animation)
        {
            AnimationState target = Find(animation);
            if (target == null)
            {
                return false;
            }
            foreach (AnimationState s in States)
            {
                if (s != target && s.layer == target.layer)
                {
                    s.Halt();
                }
            }
            target.Start(Time.time);
            return true;
        }

        /// <summary>
        /// The state starts at once with no blend, while Unity fades it in over fadeLength, 0.3
        /// seconds by default, as the others of its layer fade out.
        /// </summary>
        public void CrossFade(string animation)
        {
            Play(animation);
        }

        /// <summary>
        /// The fadeLength argument is ignored and the play is immediate.
        /// </summary>
        public void CrossFade(string animation, float fadeLength)
        {
            Play(animation);
        }

        // CompleteOthers: starts once every state now playing through has ended.
        private AnimationState Queue(string animation, QueueMode queue)
        {
            AnimationState target = Find(animation);
            if (target == null)
            {
                return null;
            }
            if (queue == QueueMode.PlayNow)
            {
                Play(animation);
                return target;
            }
            float at = Time.time;
            foreach (AnimationState s in States)
            {
                if (s != target && s.Enabled && !float.IsPositiveInfinity(s.EndTime))
                {
                    at = Mathf.Max(at, s.EndTime);
                }
            }
            // The queued state itself is restarted, while Unity's PlayQueued and CrossFadeQueued
            // play a duplicate of the state, so the same clip can be queued more than once.
            target.Halt();
            target.Start(at);
            return target;
        }

        public AnimationState PlayQueued(string animation)
        {
            return Queue(animation, QueueMode.CompleteOthers);
        }

        public AnimationState CrossFadeQueued(string animation)
        {
            return Queue(animation, QueueMode.CompleteOthers);
        }

        /// <summary>
        /// The fadeLength argument is ignored, so CompleteOthers starts the state with no
        /// cross-fade.
        /// </summary>
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue)
        {
            return Queue(animation, queue);
        }

        public void Stop()
        {
            foreach (AnimationState s in States)
            {
                s.Halt();
            }
        }

        public void Stop(string name)
        {
            AnimationState s = Find(name);
            if (s != null)
            {
                s.Halt();
            }
        }

        public void Rewind(string name)
        {
            AnimationState s = Find(name);
            if (s != null)
            {
                s.time = 0f;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return States.ToArray().GetEnumerator();
        }
    }
}
