// Stand-in for the Unity engine: the running program, its folders, language and platform.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string dataPath;
        static bool quitCancelled;

        public static SystemLanguage systemLanguage
        {
            get
            {
                string locale = Environment.GetEnvironmentVariable("LC_ALL");
                if (string.IsNullOrEmpty(locale))
                {
                    locale = Environment.GetEnvironmentVariable("LANG") ?? "";
                }
                if (locale.StartsWith("ja"))
                {
                    return SystemLanguage.Japanese;
                }
                if (locale.StartsWith("zh_CN") || locale.StartsWith("zh_SG"))
                {
                    return SystemLanguage.ChineseSimplified;
                }
                if (locale.StartsWith("zh_TW") || locale.StartsWith("zh_HK"))
                {
                    return SystemLanguage.ChineseTraditional;
                }
                if (locale.StartsWith("zh"))
                {
                    return SystemLanguage.Chinese;
                }
                return locale.StartsWith("en") ? SystemLanguage.English : SystemLanguage.Unknown;
            }
        }

        public static RuntimePlatform platform
        {
            get
            {
                if (OperatingSystem.IsWindows())
                {
                    return RuntimePlatform.WindowsPlayer;
                }
                return OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
            }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static string streamingAssetsPath
        {
            // Here the folder sits in the program's base directory; Unity's desktop players keep
            // it inside the player's data folder.
            get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
        }

        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                {
                    dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "unity3d", "Shop");
                }
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            // The setter exists only in this stub; Unity's persistentDataPath is read-only.
            set { dataPath = value; }
        }

        // As in Unity, every script hears OnApplicationQuit, and one of them may cancel the quit.
        public static void Quit()
        {
            quitCancelled = false;
            foreach (MonoBehaviour m in Engine.Behaviours())
            {
                if (m.enabledNow)
                {
                    m.Send("OnApplicationQuit");
                }
            }
            Engine.quitted = !quitCancelled;
        }

        public static void CancelQuit()
        {
            quitCancelled = true;
        }
    }
}
