namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Source of data sought by a data sourceRequest.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Fetch results from the cache or network, whichever is better.
        /// </summary>
        ReadCacheOrNetwork,

        /// <summary>
        /// Fetch results from the network only.
        /// </summary>
        ReadNetworkOnly
    }
}
