// Stand-in for UnityEngine.PlayerPrefs: int, float and string values by key, kept in one JSON file
// under Application.persistentDataPath and written on every change, so progress survives a
// restart. As in Unity, a key read as another type than it was stored gives the default.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        internal static void Load()
        {
            values = new Dictionary<string, object>();
            if (!File.Exists(FilePath)) return;
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(FilePath)))
            {
                foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                {
                    string type = p.Value.GetProperty("t").GetString();
                    JsonElement v = p.Value.GetProperty("v");
                    values[p.Name] = type == "i" ? v.GetInt32() : type == "f" ? v.GetSingle() : (object)v.GetString();
                }
            }
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            var data = new Dictionary<string, object>();
            foreach (var kv in values)
                data[kv.Key] = new Dictionary<string, object> { { "t", kv.Value is int ? "i" : kv.Value is float ? "f" : "s" }, { "v", kv.Value } };
            File.WriteAllText(FilePath, JsonSerializer.Serialize(data));
        }

        static void Set(string key, object value)
        {
            values[key] = value;
            // Each set rewrites the whole file at once, unlike Unity, which keeps changes in
            // memory and writes them to disk only on Save or when the application quits.
            Save();
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }
    }
}
