namespace Renrebex.ColorSwitch.States {
    public enum SceneStateActions {
        GAMEPLAY_SCENE_TRIGGER_ID = 15,
        SCENE_ACTION_TRIGGER_ID = DialogStates.STATES_PREFIX,
        /// <summary>
        /// A message id, posted when the level-complete animation starts.
        /// </summary>
        SCENE_POP_STATE = 1017
    }
}
