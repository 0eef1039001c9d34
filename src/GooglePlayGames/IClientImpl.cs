/*
 * Declares a progress-reporting delegate and an interface through which each platform supplies its
 * configuration and token client.
 */
namespace GooglePlayGames
{
    using GooglePlayGames.Native.PInvoke;

    internal delegate void ReportProgress(string id, double progress, System.Action<bool> callback);

    /// <summary>
    /// Interface to abstract the platform-specific client impl.
    /// </summary>
    internal interface IClientImpl
    {
        PlatformConfiguration CreatePlatformConfiguration();

        TokenClient CreateTokenClient(bool reset);
    }
}
