namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Callback interface for listening for nearby endpoints.
    /// </summary>
    public interface IDiscoveryListener
    {
        /// <summary>
        /// Implement this method to receive a callback when a new endpoint is found.
        /// </summary>
        /// <param name="discoveredEndpoint">The endpoint which has been discovered.</param>
        void OnEndpointFound(EndpointDetails discoveredEndpoint);

        /// <summary>
        /// Implement this method to receive a callback when an endpoint is lost.
        /// </summary>
        /// <param name="lostEndpointId">ID of the endpoint that has been lost</param>
        void OnEndpointLost(string lostEndpointId);
    }
}
