// Stand-in for Unity's engine (UnityEngine): ParticleSystem as a timer with a duration — no particles are made.
namespace UnityEngine
{
    /// <summary>
    /// Plays from Awake when playOnAwake, its time running with Time.deltaTime up to duration (then
    /// again from 0 when it loops). Simulate moves the time by hand and pauses it, as in Unity.
    /// </summary>
    public class ParticleSystem : Component
    {
        [SerializeField] private float duration = 5f;
        [SerializeField] private bool loop = true;
        [SerializeField] private bool playOnAwake = true;

        private bool m_Playing;
        private float m_Time;

        public MainModule main => new MainModule(this);

        public float time => m_Time;

        public void Simulate(float t, bool withChildren, bool restart)
        {
            ParticleSystem[] systems = withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };
            foreach (ParticleSystem system in systems)
            {
                if (restart) system.m_Time = 0f;
                system.m_Playing = false;
                system.Advance(t);
            }
        }

        private void Awake() => m_Playing = playOnAwake;

        private void Update()
        {
            if (m_Playing) Advance(Time.deltaTime);
        }

        private void Advance(float t)
        {
            m_Time += t;
            if (m_Time < duration) return;
            if (loop && duration > 0f)
            {
                m_Time %= duration;
            }
            else
            {
                m_Time = duration;
                m_Playing = false;
            }
        }

        public struct MainModule
        {
            private readonly ParticleSystem m_System;

            internal MainModule(ParticleSystem system) => m_System = system;

            public float duration => m_System.duration;

            public bool playOnAwake
            {
                get => m_System.playOnAwake;
                set => m_System.playOnAwake = value;
            }
        }
    }
}
