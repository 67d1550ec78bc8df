// Stand-in for the sign-in and leaderboard service behind Unity's Social API: a local player who
// is always signed in on request, and boards kept in memory. No service is reached.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class LocalUser
    {
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(authenticated);
        }
    }

    public static class Social
    {
        private static readonly SortedDictionary<string, long> boards = new SortedDictionary<string, long>();

        public static LocalUser localUser { get; } = new LocalUser();

        /// <summary>Keeps each board's best score; fails while nobody is signed in.</summary>
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (localUser.authenticated && (!boards.TryGetValue(board, out long best) || score > best))
            {
                boards[board] = score;
            }
            callback(localUser.authenticated);
        }

        public static void ShowLeaderboardUI()
        {
            foreach (KeyValuePair<string, long> board in boards)
            {
                Debug.Log("Leaderboard " + board.Key + ": " + board.Value);
            }
        }
    }
}
