// Stand-in for Unity's engine (UnityEngine): Object with Unity's null rules, Instantiate (deep copy) and deferred Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_Destroyed;
        internal string m_Name = "";

        public string name
        {
            get => GetName();
            set => SetName(value);
        }

        internal virtual string GetName() => m_Name;
        internal virtual void SetName(string value) => m_Name = value;

        internal static bool IsAlive(Object o) => !ReferenceEquals(o, null) && !o.m_Destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aa = IsAlive(a), ba = IsAlive(b);
            if (!aa || !ba) return aa == ba;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => IsAlive(o);
        public override bool Equals(object other) => other is Object o ? this == o : (other == null && !IsAlive(this));
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        /// <summary>
        /// Unity writes the full type name here, as "Cube (UnityEngine.GameObject)"; this stub
        /// writes the short name, as "Cube (GameObject)".
        /// </summary>
        public override string ToString() => $"{name} ({GetType().Name})";

        // ---- Instantiate ----

        public static Object Instantiate(Object original) => Cloner.Clone(original, null, Vector3.zero, Quaternion.identity);

        public static Object Instantiate(Object original, Transform parent)
            => Cloner.Clone(original, parent, Vector3.zero, Quaternion.identity);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
            => Cloner.Clone(original, null, position, rotation, true);

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => (T)Instantiate((Object)original, position, rotation);

        // ---- Destroy ----

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t)
        {
            if (!IsAlive(obj)) return;
            Engine.ScheduleDestroy(obj, Time.time + Mathf.Max(0f, t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            go.transform.root.gameObject.m_DontDestroyOnLoad = true;
        }

        // ---- Find ----

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        /// <summary>
        /// Only live components are searched, so asking for GameObject or another type that is not
        /// a component gives null in this stub, while Unity can find such objects too.
        /// </summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (var c in Engine.LiveComponents())
                if (type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy) return c;
            return null;
        }

        /// <summary>
        /// FindObjectsOfType&lt;GameObject&gt;() gives an empty array in this stub, unlike Unity,
        /// which returns every active GameObject.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
            => Engine.LiveComponents().Where(c => c is T && c.gameObject.activeInHierarchy).Cast<T>().ToArray();
    }
}
