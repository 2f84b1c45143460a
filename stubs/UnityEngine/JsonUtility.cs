// Stand-in for Unity's engine (UnityEngine): JsonUtility with Unity's field rules and ISerializationCallbackReceiver.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj) => ToJson(obj, false);

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            var stream = new MemoryStream();
            using (var w = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = prettyPrint }))
                WriteObject(w, obj, 0);
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            // A MonoBehaviour or ScriptableObject type is created here like any other type,
            // whereas Unity's JsonUtility.FromJson throws an ArgumentException for those types.
            object obj = Serialization.New(type);
            ReadObject(JsonNode.Parse(json).AsObject(), obj);
            return obj;
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            var chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType) chain.Insert(0, t);
            foreach (var t in chain)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialization.IsSerialized(f) && !typeof(Object).IsAssignableFrom(f.FieldType)) yield return f;
        }

        static void WriteObject(Utf8JsonWriter w, object obj, int depth)
        {
            (obj as ISerializationCallbackReceiver)?.OnBeforeSerialize();
            w.WriteStartObject();
            foreach (var f in Fields(obj.GetType()))
            {
                w.WritePropertyName(f.Name);
                WriteValue(w, f.GetValue(obj), f.FieldType, depth);
            }
            w.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter w, object v, Type t, int depth)
        {
            if (t == typeof(string)) w.WriteStringValue((string)v ?? "");
            else if (t == typeof(bool)) w.WriteBooleanValue((bool)v);
            else if (t.IsEnum || t == typeof(int) || t == typeof(long) || t == typeof(short) || t == typeof(byte)) w.WriteNumberValue(System.Convert.ToInt64(v));
            else if (t == typeof(float)) w.WriteNumberValue((float)v);
            else if (t == typeof(double)) w.WriteNumberValue((double)v);
            else if (Serialization.ElementType(t) is Type e)
            {
                w.WriteStartArray();
                if (v != null) foreach (var item in (IList)v) WriteValue(w, item, e, depth + 1);
                w.WriteEndArray();
            }
            else if (depth < 10) WriteObject(w, v ?? Serialization.New(t), depth + 1);
            else w.WriteNullValue();
        }

        static void ReadObject(JsonObject n, object obj)
        {
            foreach (var f in Fields(obj.GetType()))
                if (n.TryGetPropertyValue(f.Name, out var v) && v != null) f.SetValue(obj, ReadValue(v, f.FieldType));
            (obj as ISerializationCallbackReceiver)?.OnAfterDeserialize();
        }

        static object ReadValue(JsonNode v, Type t)
        {
            if (t == typeof(string)) return (string)v;
            if (t == typeof(bool)) return (bool)v;
            if (t.IsEnum) return Enum.ToObject(t, (long)v);
            if (t.IsPrimitive) return System.Convert.ChangeType((double)v, t);
            if (Serialization.ElementType(t) != null)
            {
                var a = v.AsArray();
                return Serialization.Collection(t, a.Count, (e, i) => ReadValue(a[i], e));
            }
            object obj = Serialization.New(t);
            ReadObject(v.AsObject(), obj);
            return obj;
        }
    }
}
