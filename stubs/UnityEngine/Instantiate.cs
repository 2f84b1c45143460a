// Stand-in for Unity's engine (UnityEngine): Instantiate's deep copy of a GameObject tree and its components' serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, Vector3 pos, Quaternion rot, bool setPose = false)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(src, map);
            copy.m_Name = src.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component c) CopyFields(c, pair.Value, map, typeof(Component));

            Transform st = src.transform, ct = copy.transform;
            if (parent != null)
            {
                ct.m_LocalPosition = st.m_LocalPosition;
                ct.m_LocalRotation = st.m_LocalRotation;
                ct.m_LocalScale = st.m_LocalScale;
                Attach(ct, parent);
            }
            else
            {
                ct.m_LocalPosition = st.position;
                ct.m_LocalRotation = st.rotation;
                ct.m_LocalScale = st.m_LocalScale;
            }
            if (setPose)
            {
                ct.position = pos;
                ct.rotation = rot;
            }
            if (parent == null || parent.gameObject.m_Live) Engine.MakeLive(copy);
            return original is GameObject ? copy : map[original];
        }

        static void Attach(Transform t, Transform parent)
        {
            t.m_Parent = parent;
            parent.m_Children.Add(t);
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(src.name, src.transform is RectTransform);
            copy.m_ActiveSelf = src.m_ActiveSelf;
            copy.layer = src.layer;
            copy.tag = src.tag;
            copy.transform.m_LocalPosition = src.transform.m_LocalPosition;
            copy.transform.m_LocalRotation = src.transform.m_LocalRotation;
            copy.transform.m_LocalScale = src.transform.m_LocalScale;
            map[src] = copy;
            map[src.transform] = copy.transform;
            foreach (var c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.m_GameObject = copy;
                if (c is Behaviour b) ((Behaviour)nc).m_Enabled = b.m_Enabled;
                copy.m_Components.Add(nc);
                map[c] = nc;
            }
            foreach (var child in src.transform.m_Children)
            {
                var cc = CopyTree(child.gameObject, map);
                Attach(cc.transform, copy.transform);
            }
            return copy;
        }

        // Copies every field Unity would serialize, walking up to (not including) the given base class.
        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, Type stopAt, int depth = 0)
        {
            for (Type t = src.GetType(); t != null && t != stopAt && t != typeof(Behaviour) && t != typeof(MonoBehaviour)
                 && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialization.IsSerialized(f)) f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
            if (depth > 10) return null;
            if (Serialization.ElementType(t) != null)
            {
                var items = (IList)v;
                return Serialization.Collection(t, items.Count, (e, i) => CopyValue(items[i], map, depth + 1));
            }
            object copy = Serialization.New(t);
            CopyFields(v, copy, map, typeof(object), depth + 1);
            return copy;
        }
    }

    // Unity's field rules, shared by Instantiate, the asset loader and JsonUtility.
    internal static class Serialization
    {
        // Unity makes serialized objects with the parameterless constructor when there is one, else without any.
        internal static object New(Type t)
            => t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true)
                : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);

        // The element type of an array or List<T>, or null for any other type.
        internal static Type ElementType(Type t)
            => t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;

        // A new array or List<T> of type t holding count items made by item(elementType, i).
        internal static object Collection(Type t, int count, Func<Type, int, object> item)
        {
            Type e = ElementType(t);
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(e));
            for (int i = 0; i < count; i++) list.Add(item(e, i));
            if (!t.IsArray) return list;
            var arr = Array.CreateInstance(e, count);
            list.CopyTo(arr, 0);
            return arr;
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.GetCustomAttribute<NonSerializedAttribute>() != null) return false;
            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
            return IsSerializableType(f.FieldType);
        }

        internal static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            // A list of lists or a jagged array passes this check, though Unity does not serialize
            // a collection whose elements are themselves arrays or lists.
            if (ElementType(t) is Type e) return (!t.IsArray || t.GetArrayRank() == 1) && IsSerializableType(e);
            if (t.IsValueType && t.Assembly == typeof(Object).Assembly) return true;
            if (t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.Assembly == typeof(object).Assembly) return false;
            return t.GetCustomAttribute<SerializableAttribute>() != null;
        }
    }
}
