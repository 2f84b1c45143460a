// Stand-in for Unity's engine (UnityEngine): Resources (assets read once from JSON beside the assemblies) and ScriptableObject.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class ScriptableObject : Object { }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        internal static void Reset() => s_Cache.Clear();

        public static Object Load(string path)
        {
            if (s_Cache.TryGetValue(path, out var cached)) return cached;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file)) return null;
            var asset = AssetLoader.LoadAsset(File.ReadAllText(file), path);
            s_Cache[path] = asset;
            return asset;
        }

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        // A Component type gives the prefab root's component of that type.
        public static Object Load(string path, Type systemTypeInstance)
        {
            var asset = Load(path);
            if (asset == null || systemTypeInstance.IsInstanceOfType(asset)) return asset;
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(systemTypeInstance))
                return go.GetComponent(systemTypeInstance);
            return null;
        }

        /// <summary>
        /// Only drops the asset from the cache, so the next Load reads the JSON anew; Unity refuses
        /// GameObjects and components here with an error.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (var pair in s_Cache)
                if (ReferenceEquals(pair.Value, assetToUnload)) { s_Cache.Remove(pair.Key); break; }
        }
    }
}
