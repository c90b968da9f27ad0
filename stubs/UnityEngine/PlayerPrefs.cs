// Stand-in for the Unity engine's saved preferences and JSON helper (PlayerPrefs, JsonUtility); not the real engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Saved key/value preferences, kept in one JSON file.
    /// </summary>
    public static class PlayerPrefs
    {
        /// <summary>Not engine API: the file the preferences are kept in (tests point it elsewhere).</summary>
        public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        private static Dictionary<string, string> _values;
        private static string _loadedFrom;

        private static Dictionary<string, string> Values
        {
            get
            {
                if (_values == null || _loadedFrom != path)
                {
                    _loadedFrom = path;
                    _values = File.Exists(path)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                        : new Dictionary<string, string>();
                }
                return _values;
            }
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static string GetString(string key, string defaultValue = "") =>
            Values.TryGetValue(key, out string v) ? v : defaultValue;

        public static void SetString(string key, string value) => Values[key] = value;

        /// <summary>Writes the preferences to the file.</summary>
        public static void Save() => File.WriteAllText(path, JsonSerializer.Serialize(Values));
    }

    /// <summary>
    /// JSON of an object's public fields.
    /// </summary>
    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), Options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, Options);
    }
}
