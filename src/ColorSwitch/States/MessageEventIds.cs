namespace Renrebex.ColorSwitch.States {
    /// <summary>
    /// Message ids of the menu, life purchase and invite friends dialogs.
    /// </summary>
    public static class MessageEventIds {
        public const int BACK_BUTTON_PRESS = Renrebex.MessageEvents.Dialog.Back;
        public const int NO_INTERNET_DIALOG_CLOSE = Renrebex.MessageEvents.Notification.Close;

        public const int INVITE_FRIENDS = MessageId.INVITE_BUTTON;
        public const int SOCIAL_INVITE = 1009;
        public const int SOCIAL_CONNECT = Renrebex.Social.Service.Fb.FbMessages.FB_LOG_IN_REQUEST;

        public const int DIALOG_STATE_SKIP_TO_NEXT = 1008;
        /// <summary>
        /// IntData0 is the chosen LifePurchaseOption.
        /// </summary>
        public const int LIFE_PURCHASE_OPTION_SELECTED = Renrebex.MessageEvents.LifePurchase.Buy;
        /// <summary>
        /// The IAP dialog closed; ObjectData1 is the data the life dialog gave it.
        /// </summary>
        public const int IAP_OPEN_LIFE_DIALOG = MessageId.PAUSE_GAME_CMD;
        public const int IAP_REFRESH_STATE = 1010;
        /// <summary>
        /// Restarts the lost level, as the game lost screen's restart button does.
        /// </summary>
        public const int RESET_LEVEL = Renrebex.MessageEvents.GameLost.Restart;

        public const int MENU_EVENT_MUSIC_ON = Renrebex.MessageEvents.Menu.MusicOn;
        public const int MENU_EVENT_MUSIC_OFF = Renrebex.MessageEvents.Menu.MusicOff;
        public const int MENU_EVENT_SFX_ON = Renrebex.MessageEvents.Menu.SoundOn;
        public const int MENU_EVENT_SFX_OFF = Renrebex.MessageEvents.Menu.SoundOff;
        public const int MENU_EVENT_HELP = 1012;
        public const int QUIT_TO_TREE = 1013;
        public const int NEWS_CLOSED = 1014;
    }
}
