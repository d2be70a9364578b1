namespace Renrebex.ColorSwitch.States {
    /// <summary>
    /// The main scene trigger and its values.
    /// </summary>
    public static class MainSmController {
        public const int Type = 14;

        public enum MainSmTriggerType {
            Menu = 1,
            /// <summary>
            /// userData: LevelTreeSceneStateControllerData or null.
            /// </summary>
            LevelTree = 5,
            /// <summary>
            /// The pre-game screen; userData: GameData.
            /// </summary>
            CustomLevel = 8,
            Messages = 12
        }
    }
}
