// Stand-in for Unity's engine (UnityEngine): coroutines, yield instructions and Invoke timers, run by the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => !m_Predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => m_Predicate();
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal bool m_Done;
        internal object m_Wait;          // what it waits for (null: the next frame)
        internal int m_Tick;             // Engine tick when it started waiting
        internal float m_ResumeTime;     // for WaitForSeconds
    }

    internal static class Scheduler
    {
        static readonly List<Coroutine> s_Routines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();

        class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float time, repeat;
        }

        internal static void Reset()
        {
            s_Routines.Clear();
            s_Invokes.Clear();
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { m_Owner = owner, m_Routine = routine };
            s_Routines.Add(co);
            Step(co);
            return co;
        }

        // Runs the routine up to its next yield and records what it waits for.
        static void Step(Coroutine co)
        {
            if (co.m_Done) return;
            bool more;
            try
            {
                more = co.m_Routine.MoveNext();
            }
            catch (Exception ex)
            {
                Lifecycle.Report(ex);
                more = false;
            }
            if (co.m_Done) return;  // stopped from inside
            if (!more)
            {
                Stop(co);
                return;
            }
            object y = co.m_Routine.Current;
            co.m_Wait = y;
            co.m_Tick = y is WaitForEndOfFrame ? Engine.EndTick : Engine.UpdateTick;
            if (y is WaitForSeconds w) co.m_ResumeTime = Time.time + w.m_Seconds;
        }

        static bool Ready(Coroutine co)
        {
            switch (co.m_Wait)
            {
                case WaitForEndOfFrame _: return false;
                case WaitForSeconds _: return co.m_Tick < Engine.UpdateTick && Time.Reached(co.m_ResumeTime);
                case CustomYieldInstruction cy: return co.m_Tick < Engine.UpdateTick && !cy.keepWaiting;
                // Any other yielded value, including a nested Coroutine or a plain IEnumerator,
                // only waits one frame in this stub, whereas Unity waits until that nested routine
                // has finished.
                default: return co.m_Tick < Engine.UpdateTick;
            }
        }

        // After Update: resume what waits for a frame, for time or a condition; then the Invoke timers.
        internal static void RunFrame()
        {
            foreach (var co in s_Routines.ToArray())
            {
                bool ready;
                // An exception in a WaitUntil/WaitWhile condition is logged and ends that coroutine only.
                try { ready = !co.m_Done && Ready(co); }
                catch (Exception ex) { Lifecycle.Report(ex); Stop(co); continue; }
                if (ready) Step(co);
            }

            foreach (var inv in s_Invokes.ToArray())
            {
                if (!s_Invokes.Contains(inv) || !Time.Reached(inv.time)) continue;
                if (inv.repeat > 0f) inv.time += inv.repeat;
                else s_Invokes.Remove(inv);
                if (!Lifecycle.CallByName(inv.owner, inv.method, null, true))
                    Debug.LogError($"Trying to Invoke method: {inv.owner.GetType().Name}.{inv.method} couldn't be called.");
            }
        }

        internal static void RunEndOfFrame()
        {
            foreach (var co in s_Routines.ToArray())
                if (!co.m_Done && co.m_Wait is WaitForEndOfFrame && co.m_Tick < Engine.EndTick) Step(co);
        }

        internal static void Stop(Coroutine co)
        {
            if (co == null) return;
            co.m_Done = true;
            s_Routines.Remove(co);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (var co in s_Routines.Where(r => ReferenceEquals(r.m_Owner, owner)).ToArray()) { co.m_Done = true; s_Routines.Remove(co); }
        }

        internal static void Remove(Component c)
        {
            if (c is MonoBehaviour mb) StopAll(mb);
            s_Invokes.RemoveAll(i => ReferenceEquals(i.owner, c));
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
            => s_Invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + time, repeat = repeat });
    }
}
