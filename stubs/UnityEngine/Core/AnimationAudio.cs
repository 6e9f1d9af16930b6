// Stand-in for Unity's legacy Animation and audio components: clips "play" for their length as frames pass, nothing is heard or seen.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
        // A blank clip (missing art) lasts one second.
        public float length { get; internal set; } = 1f;
        public WrapMode wrapMode { get; set; }
        public AnimationClip() { }
        internal AnimationClip(string name, float length) { this.name = name; this.length = length; }
    }

    public sealed class AnimationState
    {
        internal AnimationState(AnimationClip clip, string name, WrapMode wrap) { this.clip = clip; this.name = name; wrapMode = wrap; }
        public AnimationClip clip { get; private set; }
        public string name { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public float weight { get; set; }
        public bool enabled { get; set; }
        public WrapMode wrapMode { get; set; }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        // Serialized part: the clips (and names) the animation holds; the states are rebuilt from them.
        internal List<AnimationClip> m_Clips = new List<AnimationClip>();
        internal List<string> m_ClipNames = new List<string>();
        [NonSerialized] List<AnimationState> m_States;
        [NonSerialized] readonly List<string> m_Queue = new List<string>();
        WrapMode m_Wrap;

        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode
        {
            get { return m_Wrap; }
            set { m_Wrap = value; foreach (AnimationState s in States) s.wrapMode = value; }
        }

        List<AnimationState> States
        {
            get
            {
                if (m_States != null) return m_States;
                m_States = new List<AnimationState>();
                for (int i = 0; i < m_Clips.Count; i++)
                    if (m_Clips[i] != null) m_States.Add(NewState(m_Clips[i], i < m_ClipNames.Count && m_ClipNames[i] != null ? m_ClipNames[i] : m_Clips[i].name));
                if (clip != null && Find(clip.name) == null) m_States.Add(NewState(clip, clip.name));
                return m_States;
            }
        }
        AnimationState NewState(AnimationClip c, string n) { return new AnimationState(c, n, c.wrapMode != WrapMode.Default ? c.wrapMode : m_Wrap); }

        AnimationState Find(string name)
        {
            foreach (AnimationState s in m_States) if (s.name == name) return s;
            return null;
        }
        // A missing clip is supplied blank on a placeholder object.
        AnimationState Get(string name)
        {
            List<AnimationState> all = States;
            AnimationState s = Find(name);
            if (s == null && gameObject.m_Placeholder && name != null) AddClip(new AnimationClip(name, 1f), name);
            return Find(name);
        }

        public AnimationState this[string name] { get { return Get(name); } }
        public IEnumerator GetEnumerator() { return States.ToArray().GetEnumerator(); }
        public AnimationClip GetClip(string name) { AnimationState s = Get(name); return s != null ? s.clip : null; }

        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip == null) return;
            List<AnimationState> all = States;
            m_Clips.Add(clip);
            m_ClipNames.Add(newName);
            AnimationState old = Find(newName);
            if (old != null) all.Remove(old);
            all.Add(NewState(clip, newName));
        }

        public bool isPlaying { get { foreach (AnimationState s in States) if (s.enabled) return true; return false; } }
        public bool IsPlaying(string name) { List<AnimationState> all = States; AnimationState s = Find(name); return s != null && s.enabled; }

        public bool Play() { return clip != null && Play(clip.name); }
        public bool Play(string animation)
        {
            AnimationState target = Get(animation);
            if (target == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
            foreach (AnimationState s in States) if (s != target) { s.enabled = false; s.time = 0f; }
            if (!target.enabled) target.time = 0f;
            target.enabled = true;
            target.weight = 1f;
            m_Queue.Clear();
            return true;
        }
        /// <summary>
        /// Both overloads switch at once by calling Play, so fadeLength is ignored and nothing
        /// blends, where Unity fades the named state in and the others out over fadeLength (0.3
        /// seconds when not given).
        /// </summary>
        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }

        public AnimationState PlayQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers); }
        /// <summary>
        /// The queue mode is ignored and the clip's own state is returned, where Unity makes a
        /// queued copy of the state and, for QueueMode.PlayNow, starts that copy at once.
        /// </summary>
        public AnimationState PlayQueued(string animation, QueueMode queue)
        {
            AnimationState s = Get(animation);
            if (s == null) return null;
            if (!isPlaying) Play(animation);
            else m_Queue.Add(animation);
            return s;
        }

        public void Stop() { foreach (AnimationState s in States) { s.enabled = false; s.time = 0f; } m_Queue.Clear(); }
        public void Rewind() { foreach (AnimationState s in States) s.time = 0f; }
        public void Rewind(string name) { AnimationState s = Get(name); if (s != null) s.time = 0f; }
        /// <summary>
        /// Does nothing here, where Unity poses the object from the current time of every enabled
        /// state.
        /// </summary>
        public void Sample() { }

        internal override void OnEnabled() { if (playAutomatically && clip != null && !isPlaying) Play(); }
        internal override bool HasPhase(int phase) { return phase == PlayerLoop.EnginePhase; }
        internal override void RunPhase(int phase)
        {
            foreach (AnimationState s in States.ToArray())
            {
                if (!s.enabled) continue;
                s.time += Time.deltaTime * s.speed;
                // Only Loop keeps a state running past its length, so PingPong and ClampForever
                // stop here as Once does, where Unity keeps both playing.
                if (s.time < s.length || s.wrapMode == WrapMode.Loop) continue;
                s.enabled = false;
                s.time = 0f;
            }
            if (m_Queue.Count > 0 && !isPlaying)
            {
                string next = m_Queue[0];
                m_Queue.RemoveAt(0);
                List<string> rest = new List<string>(m_Queue);
                Play(next);
                m_Queue.AddRange(rest);
            }
        }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; internal set; }
        public int channels { get; internal set; } = 1;
        public int frequency { get; internal set; } = 44100;
        public int samples { get { return (int)(length * frequency); } }
        // Nothing is recorded or decoded: the samples are silence.
        public bool GetData(float[] data, int offsetSamples) { Array.Clear(data, 0, data.Length); return true; }
        internal AudioClip() { }
    }

    public sealed class AudioSource : Behaviour
    {
        bool m_Playing;
        float m_Time;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public bool playOnAwake { get; set; } = true;
        public AudioRolloffMode rolloffMode { get; set; }
        public bool isPlaying { get { return m_Playing; } }
        public float time { get { return m_Time; } set { m_Time = value; } }

        public void Play() { if (clip == null) return; m_Playing = true; m_Time = 0f; }
        public void Stop() { m_Playing = false; m_Time = 0f; }
        public void Pause() { m_Playing = false; }
        /// <summary>
        /// Plays nothing and leaves isPlaying and time unchanged, where Unity plays the clip once
        /// alongside whatever the source is already playing.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }

        internal override void OnEnabled() { if (playOnAwake && !m_Playing) Play(); }
        internal override void OnDisabled() { m_Playing = false; }
        internal override bool HasPhase(int phase) { return phase == PlayerLoop.EnginePhase; }
        internal override void RunPhase(int phase)
        {
            if (!m_Playing || clip == null) return;
            m_Time += Time.unscaledDeltaTime;
            if (m_Time < clip.length) return;
            if (loop) { if (clip.length > 0f) m_Time %= clip.length; }
            else { m_Playing = false; m_Time = 0f; }
        }
    }

    public sealed class AudioListener : Behaviour { }
}
