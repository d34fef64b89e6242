// Stand-in for Google Play Games (sign-in and leaderboards): no account and no server. The local
// player always signs in, and each leaderboard keeps its best score in memory for this run.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        readonly Dictionary<string, long> best = new Dictionary<string, long>();
        public static PlayGamesPlatform Instance { get; private set; }
        public static bool DebugLogEnabled { get; set; }
        public ILocalUser localUser { get; } = new LocalPlayer();

        public static void InitializeInstance(PlayGamesClientConfiguration configuration) => Instance = new PlayGamesPlatform();

        public static PlayGamesPlatform Activate()
        {
            Instance ??= new PlayGamesPlatform();
            Social.Active = Instance;
            return Instance;
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (localUser.authenticated && (!best.TryGetValue(board, out long old) || score > old)) best[board] = score;
            // The callback runs before ReportScore returns; the plugin calls it later, once the
            // server has answered.
            callback(localUser.authenticated);
        }

        public void ShowLeaderboardUI(string board) =>
            Console.WriteLine("leaderboard " + board + ": " + (best.TryGetValue(board, out long s) ? "local player " + s : "no scores"));

        class LocalPlayer : ILocalUser
        {
            public bool authenticated { get; private set; }
            public void Authenticate(Action<bool> callback) { authenticated = true; callback(true); }
        }
    }
}
