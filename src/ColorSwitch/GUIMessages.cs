namespace Renrebex.ColorSwitch {
    /// <summary>
    /// Message ids of the level tree and game lost screens.
    /// </summary>
    public static class GUIMessages {
        public const int BACK_TO_PREV_WORLD = Renrebex.MessageEvents.LevelTree.Previous;
        public const int BACK_TO_NEXT_WORLD = Renrebex.MessageEvents.LevelTree.Next;
        public const int BACK_PRESSED_ESC = Renrebex.MessageEvents.Scene.Back;
        public const int ON_LIFE_PURCHASE_EVENT = Renrebex.MessageEvents.GameLost.Restart;
    }
}
