namespace GooglePlayGames.BasicApi.Events
{
    using System;
    using System.Collections.Generic;
    using GooglePlayGames.BasicApi;

    /// <summary>
    /// The events data client.  Use the instance on <see cref="IPlayGamesClient.Events"/>.
    /// </summary>
    public interface IEventsClient
    {
        /// <summary>
        /// Increments the event by the specified number of steps.
        /// </summary>
        /// <param name="eventId">Identifier of the event to increment.</param>
        /// <param name="stepsToIncrement">Steps to increment.</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);

        /// <summary>
        /// Fetches the event data corresponding to the passed event ID
        /// </summary>
        /// <param name="source">Where data is to be fetched.</param>
        /// <param name="eventId">Identifier of the event to load.</param>
        /// <param name="callback">The callback method invoked upon success/failure</param>
        void FetchEvent(DataSource source, string eventId,
            Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Fetches all the user's events.
        /// </summary>
        /// <param name="source">Where data is to be fetched.</param>
        /// <param name="callback">The callback method invoked upon success/failure</param>
        void FetchAllEvents(DataSource source,
            Action<ResponseStatus, List<IEvent>> callback);
    }
}
