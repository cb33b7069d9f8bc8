// Stand-in for Unity's Social API as Play Games serves it (a sign-in service: not rebuilt).
// Authenticate signs in a local player; reports are kept and answered with success while signed in,
// and refused while signed out; the boards print what they would show.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        class LocalPlayer : ILocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback(true);
            }
        }

        public static ILocalUser localUser { get; private set; } = new LocalPlayer();
        public static Dictionary<string, double> achievements = new Dictionary<string, double>();
        public static Dictionary<string, long> scores = new Dictionary<string, long>();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (localUser.authenticated)
            {
                achievements[achievementID] = progress;
            }
            callback(localUser.authenticated);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (localUser.authenticated)
            {
                scores[board] = score;
            }
            callback(localUser.authenticated);
        }

        public static void ShowAchievementsUI()
        {
            Console.WriteLine("[play games] achievements: " + string.Join(", ", achievements.Keys));
        }

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("[play games] leaderboard: " + string.Join(", ", scores));
        }
    }
}
