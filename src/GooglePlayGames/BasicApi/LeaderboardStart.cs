namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Represents where in the leaderboard to start obtaining results from.
    /// </summary>
    /// <remarks>
    /// The snapshot provided by the backend always represents a subset of the
    /// leaderboard which contains the player’s score, as well as a certain amount
    /// of scores above and below the players.
    /// </remarks>
    public enum LeaderboardStart
    {
        /// <summary>
        /// The leaderboard should start at the top.
        /// </summary>
        TopScores = 1,

        /// <summary>
        /// The leaderboard should start at the player's score.
        /// </summary>
        /// <remarks>
        /// This value should be used when leaderboard needs to start at the player’s results.
        /// This would generally be used for the leaderboard overview page. In this case, we would
        /// return the player’s score and the results above it.
        /// </remarks>
        PlayerCentered
    }
}
