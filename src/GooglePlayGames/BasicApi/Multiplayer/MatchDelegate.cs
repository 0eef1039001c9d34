namespace GooglePlayGames.BasicApi.Multiplayer
{
    using System;

    /// <summary>
    /// Delegate that is called to notify the game about incoming match turns or
    /// signal that a match was removed.
    /// </summary>
    /// <param name="match">The match that the event happened for.</param>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
