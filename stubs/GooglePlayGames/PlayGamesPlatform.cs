// Stand-in for Google Play Games (a sign-in service, not rebuilt here): it signs in a local player,
// keeps the best score reported per leaderboard and the achievements reported, and its two UI
// calls print those.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
        public static bool DebugLogEnabled;
        // Only tests set this: while it is true, sign-in is refused.
        public static bool RefuseSignIn;
        bool signedIn;
        public readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
        public readonly List<string> achievements = new List<string>();

        public static PlayGamesPlatform Activate() {
            if (!(Social.Active is PlayGamesPlatform))
                Social.Active = new PlayGamesPlatform();
            return (PlayGamesPlatform)Social.Active;
        }

        public ILocalUser localUser { get { return this; } }

        public void Authenticate(Action<bool> callback) {
            signedIn = !RefuseSignIn;
            Console.WriteLine(signedIn ? "[PlayGames] signed in as Local Player" : "[PlayGames] sign-in refused");
            callback(signedIn);
        }

        public void ReportScore(long score, string board, Action<bool> callback) {
            if (signedIn && (!bestScores.TryGetValue(board, out long best) || score > best))
                bestScores[board] = score;
            callback(signedIn);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback) {
            if (signedIn && !achievements.Contains(achievementID))
                achievements.Add(achievementID);
            callback(signedIn);
        }

        public void ShowLeaderboardUI(string board) {
            Console.WriteLine("[PlayGames] leaderboard " + board + ": best " + (bestScores.TryGetValue(board, out long best) ? best.ToString() : "none"));
        }

        public void ShowAchievementsUI() {
            Console.WriteLine("[PlayGames] achievements: " + (achievements.Count == 0 ? "none" : string.Join(", ", achievements)));
        }
    }
}
