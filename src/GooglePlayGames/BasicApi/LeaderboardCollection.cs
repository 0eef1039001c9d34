namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// The player collection of a given leaderboard for which the leaderboard data is to be retrieved.
    /// </summary>
    public enum LeaderboardCollection : int
    {
        /// <summary>
        /// Public collection.
        /// </summary>
        Public = 1,

        /// <summary>
        /// Social collection.
        /// </summary>
        Social = 2
    }
}
