namespace Renrebex.ColorSwitch.States {
    /// <summary>
    /// Message ids of the legal terms screen.
    /// </summary>
    public static class UiMessageEvents {
        public const int BackButton = Renrebex.MessageEvents.Scene.Back;
        /// <summary>
        /// IntData0 is a LegalTermsSceneStateController.MessageEventHeader.
        /// </summary>
        public const int HomeButton = 1024;
        public const int GoToHomepage = Renrebex.MessageEvents.Settings.RenrebexLink;
        public const int GoToThanksToPage = 1025;
        public const int OpenUserInfo = Renrebex.MessageEvents.Settings.ToggleUserId;
        public const int GoToPrivacyPolicyPage = 1026;
        public const int GoToPrivacyPolicyPage2 = 1027;
    }
}
