namespace Renrebex.ColorSwitch.States {
    /// <summary>
    /// Trigger parameters named by the screen they lead to.
    /// </summary>
    public static class SceneState {
        public const int LevelMap = MainSmController.Type;
        public const int Game = (int)SceneStateActions.GAMEPLAY_SCENE_TRIGGER_ID;
        public const int BoosterPurchase = DialogStates.STATES_PREFIX;
    }
}
