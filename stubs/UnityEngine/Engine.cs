// Stand-in for Unity's engine (UnityEngine): the world's registry, the lifecycle calls by method name and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        static readonly List<GameObject> s_Objects = new List<GameObject>();      // live objects, creation order
        static readonly List<Component> s_Components = new List<Component>();     // live components, creation order
        static readonly List<(Object obj, float time)> s_PendingDestroy = new List<(Object, float)>();

        internal static int UpdateTick;   // bumped when a frame's Update phase begins
        internal static int EndTick;      // bumped when a frame's end-of-frame phase begins

        // Fresh state for each run or test.
        public static void Reset()
        {
            // The previous run quits first: like Unity on quitting, its objects get OnDisable and OnDestroy.
            foreach (var root in Roots()) DestroyNow(root);
            // The quit above sends no OnApplicationQuit, which Unity sends to every script before
            // it disables and destroys them.
            foreach (var go in s_Objects.ToArray()) MarkDestroyed(go);
            s_Objects.Clear();
            s_Components.Clear();
            s_PendingDestroy.Clear();
            Scheduler.Reset();
            UpdateTick = 0;
            EndTick = 0;
            Time.Reset();
            Random.InitState(0);
            Debug.unityLogger.logEnabled = true;
            Application.Reset();
            Resources.Reset();
            PlayerPrefs.Reload();
            SceneManager.Reset();
            Physics.ResetState();
        }

        // ---- registry ----

        internal static void MakeLive(GameObject root)
        {
            foreach (var go in root.SelfAndDescendants(true).ToArray())
            {
                if (go.m_Live) continue;
                go.m_Live = true;
                s_Objects.Add(go);
                foreach (var c in go.m_Components) s_Components.Add(c);
            }
            if (root.activeInHierarchy) Lifecycle.Wake(root);
        }

        internal static void RegisterComponent(Component c) => s_Components.Add(c);

        internal static List<Component> LiveComponents() => s_Components.Where(c => !c.m_Destroyed).ToList();
        internal static List<GameObject> LiveObjects() => s_Objects.Where(g => !g.m_Destroyed).ToList();
        internal static List<GameObject> Roots() => s_Objects.Where(g => !g.m_Destroyed && g.transform.m_Parent == null).ToList();

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj, float time) => s_PendingDestroy.Add((obj, time));

        // Destroyed at the end of this frame, it or a parent: the next frame the phone shows no longer has it.
        internal static bool DestroyDue(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
                if (s_PendingDestroy.Exists(p => ReferenceEquals(p.obj, t.gameObject) && Time.Reached(p.time))) return true;
            return false;
        }

        internal static void DestroyNow(Object obj)
        {
            if (!Object.IsAlive(obj)) return;
            if (obj is GameObject go)
            {
                if (go.m_Live && go.activeInHierarchy) Lifecycle.Sleep(go);
                var tree = go.SelfAndDescendants(true).ToArray();
                foreach (var g in tree)
                    foreach (var c in g.m_Components.ToArray())
                        if (c.m_Awoken && !c.m_Destroyed) Lifecycle.Call(c, "OnDestroy");
                go.transform.m_Parent?.m_Children.Remove(go.transform);
                go.transform.m_Parent = null;
                foreach (var g in tree) MarkDestroyed(g);
            }
            else if (obj is Transform t)
            {
                DestroyNow(t.gameObject);
            }
            else if (obj is Component c)
            {
                if (c.m_EnableCalled) { c.m_EnableCalled = false; Lifecycle.Call(c, "OnDisable"); }
                if (c.m_Awoken) Lifecycle.Call(c, "OnDestroy");
                c.m_GameObject.m_Components.Remove(c);
                c.m_Destroyed = true;
                s_Components.Remove(c);
                Scheduler.Remove(c);
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        static void MarkDestroyed(GameObject g)
        {
            g.m_Destroyed = true;
            s_Objects.Remove(g);
            foreach (var c in g.m_Components)
            {
                c.m_Destroyed = true;
                s_Components.Remove(c);
                Scheduler.Remove(c);
            }
        }

        static void RunDueDestroys()
        {
            while (true)
            {
                int i = s_PendingDestroy.FindIndex(p => Time.Reached(p.time));
                if (i < 0) break;
                var obj = s_PendingDestroy[i].obj;
                s_PendingDestroy.RemoveAt(i);
                DestroyNow(obj);
            }
        }

        // ---- the frame ----

        internal static void Frame()
        {
            Time.Advance();
            RunStarts();
            // No FixedUpdate message is sent here, and physics advances once per frame by
            // deltaTime; Unity steps physics at a fixed timestep, possibly several times or not at
            // all in a frame, and calls FixedUpdate at each step.
            Physics.Step(Time.deltaTime);
            UpdateTick++;
            foreach (var c in s_Components.ToArray())
                if (Lifecycle.Runs(c)) Lifecycle.Call(c, "Update");
            Scheduler.RunFrame();
            foreach (var c in s_Components.ToArray())
                if (Lifecycle.Runs(c)) Lifecycle.Call(c, "LateUpdate");
            EndTick++;
            Scheduler.RunEndOfFrame();
            // Due destroys run after the WaitForEndOfFrame coroutines here, so those coroutines
            // still see an object destroyed earlier in the frame; Unity destroys such objects
            // before rendering, and so before its end-of-frame coroutines resume.
            RunDueDestroys();
            SceneManager.RunPending();
        }

        static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (var c in s_Components.ToArray())
                {
                    if (c.m_Destroyed || c.m_Started || !c.m_Awoken || !c.LifecycleEnabled || !c.gameObject.activeInHierarchy) continue;
                    c.m_Started = true;
                    any = true;
                    Lifecycle.Call(c, "Start");
                }
            }
        }
    }

    // Unity's messages found by name on each component's class (private and inherited too), most derived first.
    internal static class Lifecycle
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Cache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (s_Cache.TryGetValue(key, out var m)) return m;
            m = null;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(Flags).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argCount && !x.IsGenericMethodDefinition);
            s_Cache[key] = m;
            return m;
        }

        internal static void Call(Component c, string name) => Invoke(c, Find(c.GetType(), name, 0), null);

        // SendMessage / Invoke / animation events: a method with no parameter, or one taking the value.
        internal static bool CallByName(Component c, string name, object value, bool noArg)
        {
            var m = noArg ? Find(c.GetType(), name, 0) : (Find(c.GetType(), name, 1) ?? Find(c.GetType(), name, 0));
            if (m == null) return false;
            Invoke(c, m, m.GetParameters().Length == 1 ? new[] { value } : null);
            return true;
        }

        internal static void Invoke(object c, MethodInfo m, object[] args)
        {
            if (m == null) return;
            try
            {
                m.Invoke(c, args);
            }
            catch (TargetInvocationException ex)
            {
                Report(ex.InnerException ?? ex);
            }
        }

        /// <summary>
        /// Exceptions go straight to standard error here rather than through the Debug logger as
        /// Unity logs them, so logEnabled has no effect on them.
        /// </summary>
        internal static void Report(Exception ex) => Console.Error.WriteLine("[exception] " + ex);

        internal static bool Runs(Component c)
            => !c.m_Destroyed && c.m_Started && c.LifecycleEnabled && c.m_GameObject.activeInHierarchy;

        // The object became active in a live world: Awake (first time) and OnEnable, per component, then its children.
        internal static void Wake(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                Wake(c);
            }
            foreach (var child in go.transform.m_Children.ToArray())
                if (child.gameObject.m_ActiveSelf && !child.m_Destroyed && go.activeInHierarchy) Wake(child.gameObject);
        }

        internal static void Wake(Component c)
        {
            if (c.m_Destroyed) return;
            if (!c.m_Awoken)
            {
                c.m_Awoken = true;
                Call(c, "Awake");
            }
            if (!c.m_Destroyed && c.LifecycleEnabled && !c.m_EnableCalled && c.gameObject.activeInHierarchy)
            {
                c.m_EnableCalled = true;
                Call(c, "OnEnable");
            }
        }

        // The object stopped being active: OnDisable, and its coroutines stop.
        internal static void Sleep(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray())
            {
                if (c.m_EnableCalled)
                {
                    c.m_EnableCalled = false;
                    Call(c, "OnDisable");
                }
                if (c is MonoBehaviour mb) Scheduler.StopAll(mb);
            }
            foreach (var child in go.transform.m_Children.ToArray())
                if (child.gameObject.m_ActiveSelf) Sleep(child.gameObject);
        }

        internal static void HierarchyActivityChanged(GameObject go, bool wasActive)
        {
            if (!go.m_Live) return;
            bool now = go.activeInHierarchy;
            if (!wasActive && now) Wake(go);
            else if (wasActive && !now) Sleep(go);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.m_GameObject == null || !b.m_GameObject.m_Live || !b.m_Awoken || !b.m_GameObject.activeInHierarchy) return;
            if (b.m_Enabled && !b.m_EnableCalled)
            {
                b.m_EnableCalled = true;
                Call(b, "OnEnable");
            }
            else if (!b.m_Enabled && b.m_EnableCalled)
            {
                b.m_EnableCalled = false;
                Call(b, "OnDisable");
            }
        }
    }
}
