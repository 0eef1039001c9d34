namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// The status of a call to AdvertisingConnection.Initialize(...).
    /// </summary>
    public enum InitializationStatus
    {
        /// <summary>
        /// Initialization complete
        /// </summary>
        Success,

        /// <summary>
        /// Initialization failed due to there being a newer version of the client
        /// than the server knows about.
        /// </summary>
        VersionUpdateRequired,

        /// <summary>
        /// Initialization failed due to an internal error in the client library.
        /// </summary>
        InternalError
    }
}
