namespace Renrebex.ColorSwitch.States {
    public static class SceneStates {
        /// <summary>
        /// The trigger of general dialogs such as the update banner.
        /// </summary>
        public const int STATES_PREFIX_GENERAL = 17;
    }
}
