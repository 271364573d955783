// Stand-in for the Unity engine's Social API and the platform's sign-in, achievements and leaderboard
// services behind it: the player id comes from SOCIAL_USER_ID, and what is reported is kept in
// social.json under Application.persistentDataPath.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Stores each reported score and achievement progress in a JSON file, saving after every
    /// report; unlike Unity, whose platform may report failure, each callback gets true at once.
    /// </summary>
    public static class Social
    {
        static readonly PersistentFile<Reported> kept = new PersistentFile<Reported>("social.json");

        public static Dictionary<string, long> scores { get { return kept.Value.scores; } }

        public static Dictionary<string, double> progress { get { return kept.Value.progress; } }

        public static LocalUser localUser { get; } = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = score;
            kept.Save();
            callback?.Invoke(true);
        }

        public static void ReportProgress(string achievementID, double progressDone, Action<bool> callback)
        {
            progress[achievementID] = progressDone;
            kept.Save();
            callback?.Invoke(true);
        }

        public static void ShowLeaderboardUI()
        {
            foreach (KeyValuePair<string, long> score in scores)
            {
                Console.WriteLine("leaderboard " + score.Key + ": " + score.Value);
            }
        }

        public class LocalUser
        {
            public string id
            {
                get { return Environment.GetEnvironmentVariable("SOCIAL_USER_ID") ?? "0"; }
            }
        }

        class Reported
        {
            public Dictionary<string, long> scores { get; set; } = new Dictionary<string, long>();

            public Dictionary<string, double> progress { get; set; } = new Dictionary<string, double>();
        }
    }
}
