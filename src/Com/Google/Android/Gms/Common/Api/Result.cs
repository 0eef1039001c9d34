/*
 * Declares a result type that reports its outcome through a Status.
 */
using GooglePlayGames.Native.PInvoke;

namespace Com.Google.Android.Gms.Common.Api
{
    public interface Result
    {
        Status getStatus();
    }
}
