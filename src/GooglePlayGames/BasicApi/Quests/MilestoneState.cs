namespace GooglePlayGames.BasicApi.Quests
{
    /// <summary>
    /// State of a milestone.
    /// </summary>
    public enum MilestoneState
    {
        /// <summary>
        /// The milestone is not started.
        /// </summary>
        NotStarted = 1,

        /// <summary>
        /// Milestone not complete.
        /// </summary>
        NotCompleted = 2,

        /// <summary>
        /// Milestone is completed but not claimed, complete and claim the milestone.
        /// </summary>
        CompletedNotClaimed = 3,

        /// <summary>
        /// Milestone has been claimed.
        /// </summary>
        Claimed = 4
    }
}
