// Stand-in for the engine's sign-in and leaderboard service (UnityEngine.Social,
// UnityEngine.SocialPlatforms): a local user signs in, reported scores are kept in memory and
// ShowLeaderboardUI prints them.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

namespace UnityEngine
{
    public static class Social
    {
        static readonly List<(string board, long score)> _scores = new List<(string, long)>();
        public static ILocalUser localUser { get; } = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            _scores.Add((board, score));
            Debug.Log("[Social] score reported: " + score + " to " + board);
            callback?.Invoke(true);
        }

        /// <summary>
        /// Prints the kept scores, highest first, instead of opening the platform's leaderboard UI.
        /// </summary>
        public static void ShowLeaderboardUI()
        {
            var sorted = new List<(string board, long score)>(_scores);
            sorted.Sort((a, b) => b.score.CompareTo(a.score));
            Debug.Log("[Social] leaderboard:");
            foreach (var s in sorted) Debug.Log("[Social]   " + localUser.userName + " " + s.score + " (" + s.board + ")");
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        IUserProfile[] friends { get; }
        void Authenticate(Action<bool> callback);
        void LoadFriends(Action<bool> callback);
    }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    public class LocalUser : ILocalUser
    {
        public string userName => "LocalPlayer";
        public bool authenticated { get; private set; }
        public IUserProfile[] friends => new IUserProfile[0];
        public void Authenticate(Action<bool> callback) { authenticated = true; callback?.Invoke(true); }
        public void LoadFriends(Action<bool> callback) => callback?.Invoke(true);
        public override string ToString() => userName;
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    /// <summary>Only the namespace is used; nothing runs on it here.</summary>
    public class GameCenterPlatform { }
}
