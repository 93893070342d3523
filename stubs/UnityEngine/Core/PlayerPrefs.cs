// Stand-in for UnityEngine (engine): PlayerPrefs kept in a JSON file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values = new Dictionary<string, JsonElement>();
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        internal static void Load()
        {
            values = File.Exists(FilePath)
                ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                : new Dictionary<string, JsonElement>();
        }
        /// <summary>
        /// Every set writes the whole file at once, unlike Unity, which keeps changes in memory
        /// until Save or application quit.
        /// </summary>
        static void Set(string key, object v) { values[key] = JsonSerializer.SerializeToElement(v); Save(); }
        static bool Get(string key, JsonValueKind kind, out JsonElement e) { return values.TryGetValue(key, out e) && e.ValueKind == kind; }

        public static void SetInt(string key, int value) { Set(key, new[] { value }); }
        public static void SetFloat(string key, float value) { Set(key, new[] { (double)value, 0 }); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, JsonValueKind.Array, out var e) && e.GetArrayLength() == 1 ? e[0].GetInt32() : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, JsonValueKind.Array, out var e) && e.GetArrayLength() == 2 ? (float)e[0].GetDouble() : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Get(key, JsonValueKind.String, out var e) ? e.GetString() : defaultValue; }
        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(values)); }
    }
}
