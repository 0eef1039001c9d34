namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Callback interface for listening for messages.
    /// </summary>
    public interface IMessageListener
    {
        /// <summary>
        /// Implement this method to receive a callback when a new message is received.
        /// </summary>
        /// <param name="remoteEndpointId">ID of the endpoint which sent this message</param>
        /// <param name="data">Byte payload of the message</param>
        /// <param name="isReliableMessage">Whether the message was sent as reliable or not</param>
        void OnMessageReceived(string remoteEndpointId, byte[] data, bool isReliableMessage);

        /// <summary>
        /// Implement this method to receive a callback when the remote endpoint
        /// becomes disconnected or can no longer be reached.
        /// </summary>
        /// <param name="remoteEndpointId">ID of the endpoint which disconnected</param>
        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }
}
