namespace Renrebex.ColorSwitch.States {
    /// <summary>
    /// Message ids of the pre-game screen.
    /// </summary>
    public static class Message {
        public const int BACK_PRESS = Renrebex.MessageEvents.Scene.Back;
        public const int LEVEL_TREE_PRESS = Renrebex.MessageEvents.Scene.LevelTree;
        /// <summary>
        /// The play button.
        /// </summary>
        public const int BOOSTER_PRESS = Renrebex.MessageEvents.Game.Play;
        public const int BOOSTER_BUTTON_PRESS = Renrebex.MessageEvents.PreGame.EquipBooster;
        public const int BOOSTER_PESCREEN_REVEAL = 1018;
        public const int BOOSTER_PESCREEN_HIDDEN = 1019;
    }
}
