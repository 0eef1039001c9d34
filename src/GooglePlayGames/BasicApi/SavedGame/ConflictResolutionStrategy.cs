namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Strategies that are used when resolving conflicts automaticcaly.
    /// </summary>
    public enum ConflictResolutionStrategy
    {
        /// <summary>
        /// Resolve conflict using the snapshot with the longest total play time
        /// </summary>
        UseLongestPlaytime,

        /// <summary>
        /// Resolve conflict using the original snapshot
        /// </summary>
        UseOriginal,

        /// <summary>
        /// Resolve conflict using the unmerged snapshot
        /// </summary>
        UseUnmerged
    }
}
