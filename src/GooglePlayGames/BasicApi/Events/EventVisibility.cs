/*
 * Tells whether an event is shown to the player; the values are fixed at 2 for Revealed and 1 for
 * Hidden.
 */
namespace GooglePlayGames.BasicApi.Events
{
    public enum EventVisibility
    {
        /// <summary>
        /// Display this event directly.
        /// </summary>
        Revealed = 2,

        /// <summary>
        /// Do not display this event to the player.
        /// </summary>
        Hidden = 1
    }
}
