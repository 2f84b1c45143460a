// Stand-in for Unity's engine (UnityEngine): Animator and legacy Animation as plain clip timers that send their clips' events.
using System;

namespace UnityEngine
{
    /// <summary>A clip is a name, a length in seconds and the events along it; there is no pose data.</summary>
    public class AnimationClip : Object
    {
        public float length;
        public AnimationEvent[] events = new AnimationEvent[0];
    }

    /// <summary>
    /// Sent like SendMessage to the animated object when the clip passes its time: the method named
    /// by "function", with stringParameter as its argument when one is given.
    /// </summary>
    [Serializable]
    public class AnimationEvent
    {
        public float time;
        [SerializeField] internal string function = null;
        public string stringParameter;
    }

    // One clip playing on an object: its time, and which of its events have been sent.
    internal sealed class ClipPlayback
    {
        AnimationClip m_Clip;
        float m_Time;
        bool m_Playing;
        bool[] m_Sent;
        int m_Starts;

        internal void Start(AnimationClip clip)
        {
            m_Clip = clip;
            m_Time = 0f;
            m_Playing = true;
            m_Sent = new bool[clip.events != null ? clip.events.Length : 0];
            m_Starts++;
        }

        internal void Stop()
        {
            m_Playing = false;
            m_Time = 0f;
        }

        // Advances the clip; events whose time is passed are sent once; a finished clip stops.
        internal void Advance(float dt, GameObject target)
        {
            if (!m_Playing) return;
            m_Time += dt;
            int starts = m_Starts;
            for (int i = 0; i < m_Sent.Length; i++)
            {
                AnimationEvent e = m_Clip.events[i];
                if (m_Sent[i] || e.time > m_Time) continue;
                m_Sent[i] = true;
                if (e.stringParameter != null) target.SendMessage(e.function, e.stringParameter);
                else target.SendMessage(e.function);
                if (starts != m_Starts || !m_Playing) return;   // the event started or stopped a clip
            }
            if (m_Time >= m_Clip.length)
            {
                m_Time = m_Clip.length;
                m_Playing = false;
            }
        }
    }

    /// <summary>
    /// Plays the clip of the name given to Play or SetTrigger (other names do nothing), advancing by
    /// Time.deltaTime * speed each frame while enabled.
    /// </summary>
    public class Animator : Behaviour
    {
        public AnimationClip[] clips = new AnimationClip[0];
        public float speed = 1f;

        private readonly ClipPlayback m_Playback = new ClipPlayback();

        public void Play(string stateName) => StartClip(stateName);

        public void SetTrigger(string name) => StartClip(name);

        private void StartClip(string clipName)
        {
            if (!isActiveAndEnabled) return;
            AnimationClip clip = Array.Find(clips, c => c != null && c.name == clipName);
            if (clip != null) m_Playback.Start(clip);
        }

        private void Update() => m_Playback.Advance(Time.deltaTime * speed, gameObject);
    }

    /// <summary>Legacy animation: its default clip and/or a list of clips, played by name.</summary>
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        [SerializeField] private AnimationClip[] clips = new AnimationClip[0];

        private readonly ClipPlayback m_Playback = new ClipPlayback();

        public bool Play(string animation)
        {
            AnimationClip found = Array.Find(clips, c => c != null && c.name == animation);
            if (found == null && clip != null && clip.name == animation) found = clip;
            if (found == null) return false;
            m_Playback.Start(found);
            return true;
        }

        // Applies the current pose at once: there are no poses here, so nothing to do.
        public void Sample()
        {
        }

        public void Stop() => m_Playback.Stop();

        private void Update() => m_Playback.Advance(Time.deltaTime, gameObject);
    }
}
