namespace GooglePlayGames.BasicApi.Quests
{
    /// <summary>
    /// Possible outcomes of accepting a quest.
    /// </summary>
    public enum QuestAcceptStatus
    {
        /// <summary>
        /// Accepting the quest was successful.
        /// </summary>
        Success = 0,

        /// <summary>
        /// The quest does not exist.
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
        /// A timeout occurred.
        /// </summary>
        Timeout = 4,

        /// <summary>
        /// The quest is no longer available for the player to accept.
        /// </summary>
        QuestNoLongerAvailable = 5,

        /// <summary>
        /// The quest has not started yet.
        /// </summary>
        QuestNotStarted = 6
    }
}
