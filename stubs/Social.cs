// Stand-in for Unity's Social API (no game service here): a local user who signs in at once; the leaderboard UI is counted.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        public static int leaderboardShown;

        public static ILocalUser localUser { get; } = new LocalUser();

        public static void ShowLeaderboardUI()
        {
            leaderboardShown++;
            Debug.Log("Leaderboard shown");
        }

        sealed class LocalUser : ILocalUser
        {
            public string userName => "Player";
            public string id => "local-player";
            public bool underage => false;

            public void Authenticate(Action<bool> callback) => callback(true);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        string userName { get; }
        string id { get; }
        bool underage { get; }
        void Authenticate(Action<bool> callback);
    }
}
