// Stand-in for the Unity engine's Social API and the platform's sign-in, achievements and leaderboard
// services behind it: the player id comes from SOCIAL_USER_ID, and what is reported is kept here.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Social
    {
        public static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        public static readonly Dictionary<string, double> progress = new Dictionary<string, double>();

        public static LocalUser localUser { get; } = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = score;
            callback?.Invoke(true);
        }

        public static void ReportProgress(string achievementID, double progressDone, Action<bool> callback)
        {
            progress[achievementID] = progressDone;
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
    }
}
