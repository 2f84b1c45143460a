// Stand-in for Unity's engine (UnityEngine): GameObject with its components, activation, tags, layers and SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_Live;              // part of the running world (a loaded prefab asset never is)
        internal bool m_DontDestroyOnLoad;
        int m_Layer;
        string m_Tag = "Untagged";

        public GameObject(string name) : this(name, false)
        {
            Engine.MakeLive(this);
        }

        // A dormant object: not live until Engine.MakeLive (the loader and Instantiate use this).
        internal GameObject(string name, bool rectTransform)
        {
            m_Name = name;
            m_Transform = rectTransform ? new RectTransform() : new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
        }

        public Transform transform => m_Transform;

        public int layer
        {
            get => m_Layer;
            set => m_Layer = value;
        }

        public string tag
        {
            get => m_Tag;
            // Any string is accepted here, whereas Unity throws when the tag is not defined in the
            // project's tag list; CompareTag likewise just compares strings in this stub.
            set => m_Tag = value;
        }

        public bool CompareTag(string tag) => m_Tag == tag;

        public bool activeSelf => m_ActiveSelf;

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                    if (!t.m_GameObject.m_ActiveSelf) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            Lifecycle.HierarchyActivityChanged(this, was);
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = AddComponentDormant(type);
            if (m_Live && activeInHierarchy) Lifecycle.Wake(c);
            return c;
        }

        internal Component AddComponentDormant(Type type)
        {
            if (type == typeof(Transform) || type == typeof(RectTransform) && m_Transform is RectTransform) return m_Transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (m_Live) Engine.RegisterComponent(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in m_Components) if (c is T t && !c.m_Destroyed) return t;
            return default;
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            return null;
        }

        // By the type's name, as Unity does.
        public Component GetComponent(string type)
        {
            foreach (var c in m_Components) if (c.GetType().Name == type && !c.m_Destroyed) return c;
            return null;
        }

        public T[] GetComponents<T>() => m_Components.Where(c => !c.m_Destroyed).OfType<T>().ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            foreach (var go in SelfAndDescendants(includeInactive))
            {
                var c = go.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
            => SelfAndDescendants(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();

        // Depth first; skips inactive objects (and what is under them) unless includeInactive.
        internal IEnumerable<GameObject> SelfAndDescendants(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (var child in m_Transform.m_Children.ToArray())
                foreach (var g in child.m_GameObject.SelfAndDescendants(includeInactive))
                    yield return g;
        }

        // ---- messages ----

        public void SendMessage(string methodName) => SendMessage(methodName, null, true);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, false);

        // To every MonoBehaviour of the object; as in Unity, an inactive object gets no messages.
        void SendMessage(string methodName, object value, bool noArg)
        {
            if (!activeInHierarchy) return;
            bool found = false;
            foreach (var c in m_Components.ToArray())
            {
                if (c.m_Destroyed || !(c is MonoBehaviour)) continue;
                found |= Lifecycle.CallByName(c, methodName, value, noArg);
            }
            if (!found) Debug.LogError($"SendMessage {methodName} has no receiver!");
        }

        // Contract item 3: calls the method on every component of this object, enabled or not (OnCollisionEnter).
        internal void Broadcast(string method, object arg)
        {
            foreach (var c in m_Components.ToArray())
                if (!c.m_Destroyed) Lifecycle.CallByName(c, method, arg, false);
        }
    }
}
