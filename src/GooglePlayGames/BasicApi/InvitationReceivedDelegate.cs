namespace GooglePlayGames.BasicApi
{
    using System;

    /// <summary>
    /// Delegate that will be called when an invitation is received. The SDK
    /// will call the code back with two arguments: the most recently received
    /// invitation and whether it should be accepted automatically.
    /// </summary>
    public delegate void InvitationReceivedDelegate(Multiplayer.Invitation invitation,
        bool shouldAutoAccept);
}
