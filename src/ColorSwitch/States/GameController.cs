namespace Renrebex.ColorSwitch.States {
    public static class GameController {
        /// <summary>
        /// The game scene trigger value that starts the game; userData: the start BoardEvents.
        /// </summary>
        public const int GoToLoadState = 1;
    }
}
