// Stand-in for the Google Play Games plugin's platform and client configuration: sign-in answers
// as StandIn.Engine.SignInSucceeds says, under StandIn.Engine.UserName; the screens asked for,
// achievements and scores reported are kept for the host to read.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using StandIn;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);

    public class PlayGamesClientConfiguration
    {
        public InvitationReceivedDelegate InvitationDelegate { get; private set; }

        public class Builder
        {
            readonly PlayGamesClientConfiguration config = new PlayGamesClientConfiguration();

            public Builder WithInvitationDelegate(InvitationReceivedDelegate invitationDelegate)
            {
                config.InvitationDelegate = invitationDelegate;
                return this;
            }

            public PlayGamesClientConfiguration Build() { return config; }
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesLocalUser : ILocalUser
    {
        public bool authenticated { get; internal set; }
        public string userName { get { return authenticated ? Engine.UserName : ""; } }

        /// <summary>
        /// Sign-in ends within this call, with the callback run before Authenticate returns, while
        /// the plugin's sign-in runs asynchronously and calls back later.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            authenticated = Engine.SignInSucceeds;
            callback(authenticated);
        }
    }

    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;
        public static bool DebugLogEnabled;

        public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

        public PlayGamesClientConfiguration Configuration { get; private set; }
        readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
        public ILocalUser localUser { get { return user; } }
        public RealTimeMultiplayerClient RealTime { get; } = new RealTimeMultiplayerClient();

        /// <summary>Stand-in record: the plugin screens asked for, in order.</summary>
        public readonly List<string> ScreensShown = new List<string>();
        public readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();
        public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();

        internal static void ResetStandIn()
        {
            instance = null;
            Social.Active = null;
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { Instance.Configuration = configuration; }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public void SignOut() { user.authenticated = false; }

        /// <summary>
        /// Nothing opens here: the request is only recorded, where the plugin would show its
        /// achievements screen.
        /// </summary>
        public void ShowAchievementsUI() { ScreensShown.Add("Achievements"); }

        public void ShowLeaderboardUI() { ScreensShown.Add("Leaderboard"); }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (user.authenticated) Achievements[achievementID] = progress;
            callback?.Invoke(user.authenticated);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user.authenticated) Scores[board] = score;
            callback?.Invoke(user.authenticated);
        }
    }
}
