namespace Renrebex.ColorSwitch.States {
    /// <summary>
    /// Event bus ids.
    /// </summary>
    public enum GameEvent {
        /// <summary>
        /// The reward pop-up closed; the event data is its RewardData.
        /// </summary>
        SHOULD_CLOSE_REWARD_DLG = 2001,
        /// <summary>
        /// The event data is the IList of CsMessage received.
        /// </summary>
        SHOULD_REFRESH_MESSAGES = 2002
    }
}
