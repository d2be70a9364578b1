using Renrebex.ColorSwitch.States;

namespace Renrebex.ColorSwitch.Messaging
{
    /// <summary>
    /// Event bus ids of the messaging manager.
    /// </summary>
    public static class CsMessagingEvents
    {
        /// <summary>
        /// Messages arrived from the server; the event data is the IList of CsMessage.
        /// </summary>
        public const int messagesReceived = (int)GameEvent.SHOULD_REFRESH_MESSAGES;
    }

    /// <summary>
    /// Event bus ids of the game's social package.
    /// </summary>
    public static class CsPackageEvents
    {
        /// <summary>
        /// The friends and their level results were loaded again.
        /// </summary>
        public const int SocialUsersReloaded = 2004;
    }
}
