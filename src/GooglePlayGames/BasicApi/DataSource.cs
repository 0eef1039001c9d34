namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Data source from which data can be loaded.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Do not use the cache, use the network.
        /// </summary>
        ReadNetworkOnly = 1,

        /// <summary>
        /// Use the cache.  If the data is not in the cache, the network will be used.
        /// </summary>
        ReadCacheOrNetwork = 0
    }
}
