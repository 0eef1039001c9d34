namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Leaderboard data start point.
    /// </summary>
    public enum LeaderboardStart : int
    {
        /// <summary>
        /// Return top scores.
        /// </summary>
        TopScores = 1,

        /// <summary>
        /// Return scores near the player.
        /// </summary>
        PlayerCentered = 2
    }
}
