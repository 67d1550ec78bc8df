namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Specifies the visibility of an event.
    /// </summary>
    public enum EventVisibility
    {
        /// <summary>
        /// Hide this from the user
        /// </summary>
        Hidden = 1,

        /// <summary>
        /// Show this to the user
        /// </summary>
        Revealed = 2,
    }
}
