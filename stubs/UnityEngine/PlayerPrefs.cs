// Stand-in for Unity's engine (UnityEngine): PlayerPrefs held in memory, written to prefs.json in Application.persistentDataPath by Save.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, int> s_Ints;
        static Dictionary<string, string> s_Strings;

        static string FilePath => Path.Combine(Application.persistentDataPath, "prefs.json");

        internal static void Reload() => s_Ints = null;

        /// <summary>
        /// Read from prefs.json once, on first use and again after Reload; Unity keeps prefs in a
        /// platform store such as the registry or a plist.
        /// </summary>
        static void Load()
        {
            if (s_Ints != null) return;
            s_Ints = new Dictionary<string, int>();
            s_Strings = new Dictionary<string, string>();
            if (!File.Exists(FilePath)) return;
            var root = JsonNode.Parse(File.ReadAllText(FilePath));
            foreach (var p in root["int"]?.AsObject() ?? new JsonObject()) s_Ints[p.Key] = (int)p.Value;
            foreach (var p in root["string"]?.AsObject() ?? new JsonObject()) s_Strings[p.Key] = (string)p.Value;
        }

        static void Write()
        {
            var ints = new JsonObject();
            foreach (var p in s_Ints) ints[p.Key] = p.Value;
            var strings = new JsonObject();
            foreach (var p in s_Strings) strings[p.Key] = p.Value;
            var root = new JsonObject { ["int"] = ints, ["string"] = strings };
            File.WriteAllText(FilePath, root.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            Load();
            return s_Ints.TryGetValue(key, out var v) ? v : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            Load();
            return s_Strings.TryGetValue(key, out var v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Load();
            s_Strings.Remove(key);
            s_Ints[key] = value;
        }

        public static void SetString(string key, string value)
        {
            Load();
            s_Ints.Remove(key);
            s_Strings[key] = value;
        }

        public static bool HasKey(string key)
        {
            Load();
            return s_Ints.ContainsKey(key) || s_Strings.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            Load();
            s_Ints.Clear();
            s_Strings.Clear();
        }

        /// <summary>
        /// Only here is prefs.json written; Unity also writes prefs to disk when the application
        /// quits.
        /// </summary>
        public static void Save()
        {
            Load();
            Write();
        }
    }
}
