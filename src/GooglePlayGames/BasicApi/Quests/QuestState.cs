namespace GooglePlayGames.BasicApi.Quests
{
    /// <summary>
    /// State of a quest.
    /// </summary>
    public enum QuestState
    {
        /// <summary>
        /// The quest is not yet available.
        /// </summary>
        Upcoming = 1,

        /// <summary>
        /// The quest can be accepted.
        /// </summary>
        Open = 2,

        /// <summary>
        /// The quest has been accepted and can be completed.
        /// </summary>
        Accepted = 3,

        /// <summary>
        /// The quest has been completed.
        /// </summary>
        Completed = 4,

        /// <summary>
        /// The quest has expired.
        /// </summary>
        Expired = 5,

        /// <summary>
        /// The quest failed.
        /// </summary>
        Failed = 6
    }
}
