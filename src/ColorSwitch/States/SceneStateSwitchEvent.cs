namespace Renrebex.ColorSwitch.States {
    /// <summary>
    /// Values of the main scene trigger.
    /// </summary>
    public enum SceneStateSwitchEvent {
        PAUSE_TO_TREE = (int)MainSmController.MainSmTriggerType.LevelTree,
        IAP_DIALOG_CLOSE_TO_END_GAME = 10,
        GAME_TO_LIFE_PURCHASE = 11
    }
}
