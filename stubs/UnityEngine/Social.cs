/*
 * Stand-in for Unity's Social API with Game Center behind it, a sign-in service: the local user
 * authenticates at once; each board keeps the best score reported to it by the authenticated
 * user; ShowLeaderboardUI prints the boards. Nothing goes over a network.
 */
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
        private class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback(true);
            }
        }

        private static readonly SortedDictionary<string, long> Boards = new SortedDictionary<string, long>();

        public static ILocalUser localUser { get; } = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (localUser.authenticated)
            {
                long best;
                Boards[board] = Boards.TryGetValue(board, out best) && best > score ? best : score;
            }
            callback(localUser.authenticated);
        }

        public static void ShowLeaderboardUI()
        {
            Debug.Log("Leaderboards:");
            foreach (KeyValuePair<string, long> board in Boards)
            {
                Debug.Log("  " + board.Key + ": " + board.Value);
            }
        }
    }
}
