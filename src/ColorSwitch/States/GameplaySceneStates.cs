namespace Renrebex.ColorSwitch.States {
    /// <summary>
    /// Values of the game scene trigger.
    /// </summary>
    public enum GameplaySceneStates {
        /// <summary>
        /// userData: a boxed bool, whether to resolve the moves left.
        /// </summary>
        RESOLVING_SCENE = 3
    }
}
