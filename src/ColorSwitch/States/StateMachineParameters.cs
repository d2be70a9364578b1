namespace Renrebex.ColorSwitch.States {
    public static class StateMachineParameters {
        /// <summary>
        /// The pop-up trigger.
        /// </summary>
        public const int CURRENT_POPUP = 20;

        public enum CurrentPopUp {
            /// <summary>
            /// Closes the pop-up.
            /// </summary>
            None,
            /// <summary>
            /// Shows the reward pop-up; userData: the RewardData.
            /// </summary>
            Reward = 2
        }
    }
}
