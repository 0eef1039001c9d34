using System;

namespace GooglePlayGames
{
    /// <summary>
    /// Interface to abstract retrieving the server auth code.
    /// </summary>
    internal interface TokenClient
    {
        /// <summary>
        /// Retrieves the email of the signed-in user.
        /// </summary>
        /// <returns>The email.</returns>
        string GetEmail();

        /// <summary>
        /// Retrieves an OAuth 2.0 access token for the signed-in user.
        /// </summary>
        /// <returns>The access token.</returns>
        string GetAccessToken();

        /// <summary>
        /// Assynchronosly retrives an ID token for the server side of the game
        /// </summary>
        /// <param name="serverClientId">Server client identifier.</param>
        /// <param name="idTokenCallback">ID token callback.</param>
        void GetIdToken(string serverClientId, Action<string> idTokenCallback);

        /// <summary>
        /// Sets the rationale used when retrieving access token.
        /// </summary>
        /// <param name="rationale">Rationale.</param>
        void SetRationale(string rationale);
    }
}
