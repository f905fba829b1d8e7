// Stand-in for the Google Play Games service: sign-in always succeeds; scores and achievements are
// kept only while signed in (the best score per leaderboard); the leaderboard UI prints the best score.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        static PlayGamesPlatform instance;

        bool signedIn;
        readonly Dictionary<string, long> best = new Dictionary<string, long>();
        readonly HashSet<string> unlocked = new HashSet<string>();

        public static PlayGamesPlatform Instance => instance ?? (instance = new PlayGamesPlatform());

        internal static void Reset() => instance = null;

        public bool IsAuthenticated() => signedIn;

        public void Authenticate(Action<bool> callback)
        {
            // Sign-in here succeeds at once with no prompt, while the real service can fail and
            // pass false to the callback.
            signedIn = true;
            EngineHost.Print("[PlayGames] signed in");
            callback?.Invoke(true);
        }

        public void SignOut()
        {
            signedIn = false;
            EngineHost.Print("[PlayGames] signed out");
        }

        public void ReportScore(long score, string leaderboardId)
        {
            if (!signedIn)
            {
                EngineHost.Print($"[PlayGames] score {score} not posted: signed out");
                return;
            }
            best[leaderboardId] = Math.Max(score, best.GetValueOrDefault(leaderboardId));
            EngineHost.Print($"[PlayGames] score {score} posted to {leaderboardId}");
        }

        public void UnlockAchievement(string achievementId)
        {
            if (!signedIn)
            {
                EngineHost.Print($"[PlayGames] achievement {achievementId} not unlocked: signed out");
                return;
            }
            EngineHost.Print(unlocked.Add(achievementId) ? "[PlayGames] achievement unlocked " + achievementId : "[PlayGames] achievement already unlocked " + achievementId);
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            // Prints the best score instead of opening the leaderboard screen.
            EngineHost.Print($"[PlayGames] leaderboard {leaderboardId}: best {(best.TryGetValue(leaderboardId, out long score) ? score.ToString() : "none")}");
        }
    }
}
