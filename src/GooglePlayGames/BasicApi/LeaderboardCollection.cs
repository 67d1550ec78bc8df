namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Which collections of a leaderboard to fetch.
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// Fetch leaderboard info from public collection.
        /// </summary>
        Public = 1,

        /// <summary>
        /// Fetch leaderboard info from social collection.
        /// </summary>
        Social
    }
}
