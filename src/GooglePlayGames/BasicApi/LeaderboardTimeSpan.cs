namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Represents which time span of the leaderboard to fetch information for.
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        /// <summary>
        /// Fetch leaderboard for top scores of the day.
        /// </summary>
        Daily = 1,

        /// <summary>
        /// Fetch leaderboard for top scores of the week.
        /// </summary>
        Weekly,

        /// <summary>
        /// Fetch leaderboard for top scores of all time.
        /// </summary>
        AllTime
    }
}
