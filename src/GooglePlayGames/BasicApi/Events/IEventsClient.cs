namespace GooglePlayGames.BasicApi.Events
{
    using System;

    /// <summary>
    /// This interface provides access to events. Events are instrumentation that keeps track of the
    /// number of times the player has performed certain actions in your game. For instance, you
    /// might keep track of the number of times the player has killed an enemy, or opened a chest,
    /// etc. Achievements can unlock or reveal when a certain event has been incremented a certain
    /// number of times.
    /// 
    /// Events can be used in Game Services either by polling this class' methods, or by enabling
    /// push notifications for them.
    /// </summary>
    public interface IEventsClient
    {
        /// <summary>
        /// Retrieves the events for the currently signed-in player.
        /// </summary>
        void FetchAllEvents(DataSource source, Action<ResponseStatus, System.Collections.Generic.List<IEvent>> callback);

        /// <summary>
        /// Retrieves a given event for the currently signed-in player.
        /// </summary>
        void FetchEvent(DataSource source, string eventId, Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Increments the steps for the currently signed-in player.
        /// </summary>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
