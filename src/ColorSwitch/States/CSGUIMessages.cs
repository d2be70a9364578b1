namespace Renrebex.ColorSwitch.States {
    /// <summary>
    /// Message ids of the level tree and game lost screens.
    /// </summary>
    public static class CSGUIMessages {
        /// <summary>
        /// ObjectData1 is the level's LevelButtonData.
        /// </summary>
        public const int LEVEL_BUTTON_CLICKED = Renrebex.MessageEvents.LevelTree.PlayLevel;
        public const int SHOW_LIFE_PURCHASE_OPTIONS_MSG = Renrebex.MessageEvents.LevelTree.Coins;
        public const int NEXT_ROULETTE = Renrebex.MessageEvents.LevelTree.Roulette;
        public const int LEVEL_TREE_BUY_LIFE = Renrebex.MessageEvents.LevelTree.Energy;
        public const int MENU_BUTTON_CLICKED = Renrebex.MessageEvents.LevelTree.Menu;
        public const int DONT_TOUCH_ANGELA = Renrebex.MessageEvents.LevelTree.HideAngela;
        public const int CLEAR_VOTE = 1020;
    }
}
