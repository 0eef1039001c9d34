namespace GooglePlayGames.BasicApi.Quests
{
    /// <summary>
    /// Results of claiming a milestone.
    /// </summary>
    public enum QuestClaimMilestoneStatus
    {
        /// <summary>
        /// Claiming the milestone was successful.
        /// </summary>
        Success = 0,

        /// <summary>
        /// The quest, quest milestone, or current quest state does not exist.
        /// </summary>
        BadInput = 1,

        /// <summary>
        /// A server error occurred.
        /// </summary>
        InternalError = 2,

        /// <summary>
        /// The player is not authorized.
        /// </summary>
        NotAuthorized = 3,

        /// <summary>
        /// Timed out.
        /// </summary>
        Timeout = 4,

        /// <summary>
        /// The client has already claimed this milestone.
        /// </summary>
        MilestoneAlreadyClaimed = 5,

        /// <summary>
        /// A milestone claim has already been used to claim a milestone.
        /// </summary>
        MilestoneClaimFailed = 6
    }
}
