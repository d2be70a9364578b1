namespace Renrebex.ColorSwitch.States {
    public enum GameplaySceneMessageIds {
        /// <summary>
        /// ObjectData1 is the power-up's BoosterData.
        /// </summary>
        MSG_LEFT_POWER_UP_CLICKED = Renrebex.MessageEvents.Game.PowerUp,
        MSG_RIGHT_POWER_UP_CLICKED = Renrebex.MessageEvents.Game.Powerbar,
        /// <summary>
        /// UserData is the LevelTreeSceneStateControllerData to leave the level with.
        /// </summary>
        MSG_LEVEL_TRIP_FROM_LEVEL_TREE = Renrebex.MessageEvents.Game.Quit
    }
}
