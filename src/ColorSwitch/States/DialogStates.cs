namespace Renrebex.ColorSwitch.States {
    /// <summary>
    /// The dialog trigger and its values.
    /// </summary>
    public static class DialogStates {
        public const int STATES_PREFIX = 16;

        public const int LIFE_PURCHASE_OPTIONS = 4;
        /// <summary>
        /// userData: a boxed bool.
        /// </summary>
        public const int FB_LOGIN_DIALOG = 5;
        public const int FB_INVITE_DIALOG = 6;
        public const int NEWS_DIALOG_STATE = 8;
        public const int ROULETTE_DIALOG_STATE = 9;
        public const int SHARE_DIALOG = 10;
        public const int QUICK_PLAY_DIALOG_STATE = 11;
        public const int MENU_DIALOG = 12;
    }
}
