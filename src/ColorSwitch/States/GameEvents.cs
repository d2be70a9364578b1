namespace Renrebex.ColorSwitch.States {
    /// <summary>
    /// Event bus ids.
    /// </summary>
    public static class GameEvents {
        public const int REWARD_POPUP_CLOSED = (int)GameEvent.SHOULD_CLOSE_REWARD_DLG;
    }
}
