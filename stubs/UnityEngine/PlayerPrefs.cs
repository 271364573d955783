// Stand-in for the Unity engine: preferences kept in prefs.json under Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly PersistentFile<Dictionary<string, string>> kept = new PersistentFile<Dictionary<string, string>>("prefs.json");

        static Dictionary<string, string> Prefs { get { return kept.Value; } }

        static string Get(string key, char type)
        {
            string value;
            return Prefs.TryGetValue(key, out value) && value[0] == type ? value.Substring(2) : null;
        }

        /// <summary>
        /// Every set writes the file at once, while Unity keeps changes in memory until
        /// PlayerPrefs.Save or quit.
        /// </summary>
        static void Set(string key, char type, string value)
        {
            Prefs[key] = type + ":" + value;
            kept.Save();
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
