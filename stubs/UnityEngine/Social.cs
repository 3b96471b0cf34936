// Stand-in for Unity's Social API: forwards to the active platform (the Play Games plugin once
// activated); with none active, reports fail and screens open nothing.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        string userName { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
    }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    public static class Social
    {
        /// <summary>
        /// Null until something sets it, unlike Unity, where Active starts as the platform's
        /// default implementation.
        /// </summary>
        public static ISocialPlatform Active;

        public static void ShowAchievementsUI() { Active?.ShowAchievementsUI(); }
        public static void ShowLeaderboardUI() { Active?.ShowLeaderboardUI(); }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (Active == null) callback?.Invoke(false); else Active.ReportProgress(achievementID, progress, callback);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (Active == null) callback?.Invoke(false); else Active.ReportScore(score, board, callback);
        }
    }
}
