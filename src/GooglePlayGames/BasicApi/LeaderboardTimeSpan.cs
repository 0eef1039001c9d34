namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Leaderboard time span.
    /// </summary>
    public enum LeaderboardTimeSpan : int
    {
        /// <summary>
        /// 1 day.
        /// </summary>
        Daily = 1,

        /// <summary>
        /// 1 week.
        /// </summary>
        Weekly = 2,

        /// <summary>
        /// All time.
        /// </summary>
        AllTime = 3
    }
}
