namespace Renrebex.ColorSwitch.States {
    /// <summary>
    /// Message ids of the menu, post-game, messages, IAP and restore screens.
    /// </summary>
    public static class MessageId {
        public const int BACK_BUTTON = Renrebex.MessageEvents.Scene.Back;
        public const int PLAY_BUTTON_PRESSED = Renrebex.MessageEvents.Menu.Play;
        /// <summary>
        /// Menu button that opens the messages screen.
        /// </summary>
        public const int MORE_GAMES_BUTTON_PRESSED = 1001;
        public const int CONTINUE_BUTTON = 1002;

        public const int CLOSE_BUTTON_PRESSED = Renrebex.MessageEvents.Iap.Close;
        /// <summary>
        /// A coin pack purchase succeeded.
        /// </summary>
        public const int IAP_SUCCESS = 1003;
        public const int OFFER_PURCHASED = Renrebex.MessageEvents.Iap.BuyBundle;
        public const int SINGLE_COIN_PACK_PURCHASED = Renrebex.MessageEvents.Common.Buy;
        /// <summary>
        /// Posted by the closing IAP dialog with the data of the dialog that opened it.
        /// </summary>
        public const int PAUSE_GAME_CMD = 1004;

        public const int RESTORE_BUTTON = Renrebex.MessageEvents.Restore.RestoreState;
        public const int START_NEW_GAME_BUTTON = Renrebex.MessageEvents.Restore.Continue;
        public const int DECISION_YES = Renrebex.MessageEvents.Restore.Yes;
        public const int DECISION_NO = Renrebex.MessageEvents.Restore.No;

        public const int MESSAGES_ACCEPT = 1005;
        public const int MESSAGES_SEND = 1006;
        public const int INVITE_BUTTON = 1007;
    }
}
