// Stand-in for the Unity engine: preferences kept in prefs.json under Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs;
        static string loadedFrom;

        static Dictionary<string, string> Prefs
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "prefs.json");
                if (path != loadedFrom)
                {
                    loadedFrom = path;
                    prefs = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
                }
                return prefs;
            }
        }

        static string Get(string key, char type)
        {
            string value;
            return Prefs.TryGetValue(key, out value) && value[0] == type ? value.Substring(2) : null;
        }

        static void Set(string key, char type, string value)
        {
            Prefs[key] = type + ":" + value;
            File.WriteAllText(loadedFrom, JsonSerializer.Serialize(prefs));
        }

        public static bool HasKey(string key)
        {
            return Prefs.ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string value = Get(key, 'i');
            return value == null ? defaultValue : int.Parse(value);
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            string value = Get(key, 'f');
            return value == null ? defaultValue : float.Parse(value, CultureInfo.InvariantCulture);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, 's') ?? defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, 'i', value.ToString());
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, 'f', value.ToString(CultureInfo.InvariantCulture));
        }

        public static void SetString(string key, string value)
        {
            Set(key, 's', value);
        }
    }
}
