namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Callback for when an invitation was received and whether or not
    /// it should be auto accepted.
    /// </summary>
    /// <param name="invitation">
    /// Invitation received.
    /// </param>
    /// <param name="shouldAutoAccept">
    /// If <c>true</c>, the invitation should be auto-accepted, that is, the
    /// multiplayer session for this invitation should be joined. Otherwise,
    /// just save the invitation for later. <c>true</c> normally signifies
    /// that the user has tapped on the notification bubble.
    /// </param>
    public delegate void InvitationReceivedDelegate(GooglePlayGames.BasicApi.Multiplayer.Invitation invitation, bool shouldAutoAccept);
}
