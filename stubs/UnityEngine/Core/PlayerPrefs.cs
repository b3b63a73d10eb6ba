// Stand-in for Unity's UnityEngine.PlayerPrefs (the engine is not available here).
// A key/value store kept in memory; Save writes it as JSON to <persistentDataPath>/PlayerPrefs.json,
// which is read on first use and on EngineLoop.Reset.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // Values are int, float or string, as Unity keeps the type a key was set with.
        static Dictionary<string, object> s_values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (s_values == null) Load();
                return s_values;
            }
        }

        /// Forgets the values; the next use reads the file again.
        internal static void Unload()
        {
            s_values = null;
        }

        static void Load()
        {
            s_values = new Dictionary<string, object>();
            string path = FilePath;
            if (!File.Exists(path)) return;
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
            {
                // { "int": {...}, "float": {...}, "string": {...} }
                foreach (JsonProperty section in doc.RootElement.EnumerateObject())
                    foreach (JsonProperty p in section.Value.EnumerateObject())
                    {
                        if (section.Name == "int") s_values[p.Name] = p.Value.GetInt32();
                        else if (section.Name == "float") s_values[p.Name] = p.Value.GetSingle();
                        else s_values[p.Name] = p.Value.GetString();
                    }
            }
        }

        public static void Save()
        {
            var ints = new SortedDictionary<string, int>();
            var floats = new SortedDictionary<string, float>();
            var strings = new SortedDictionary<string, string>();
            foreach (KeyValuePair<string, object> kv in Values)
            {
                if (kv.Value is int) ints[kv.Key] = (int)kv.Value;
                else if (kv.Value is float) floats[kv.Key] = (float)kv.Value;
                else strings[kv.Key] = (string)kv.Value;
            }
            var all = new Dictionary<string, object> { { "int", ints }, { "float", floats }, { "string", strings } };
            // Unity keeps PlayerPrefs in a platform store, such as the registry on Windows, rather
            // than a JSON file beside the app's data.
            File.WriteAllText(FilePath, JsonSerializer.Serialize(all, new JsonSerializerOptions { WriteIndented = true }));
        }

        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static string GetString(string key) { return GetString(key, ""); }

        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static string GetString(string key, string defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteKey(string key) { Values.Remove(key); }

        public static void DeleteAll() { Values.Clear(); }
    }
}
