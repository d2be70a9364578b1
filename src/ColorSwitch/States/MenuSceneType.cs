namespace Renrebex.ColorSwitch.States {
    /// <summary>
    /// The menu scene's state machine, whose parameters SceneStateManagerExtensions.GetId turns
    /// into scene state manager parameters.
    /// </summary>
    public class MenuSceneType {
        public static readonly MenuSceneType States = new MenuSceneType ();

        /// <summary>
        /// The dialog trigger parameter.
        /// </summary>
        public int DialogStates {
            get { return Renrebex.ColorSwitch.States.DialogStates.STATES_PREFIX; }
        }
    }

    public static class SceneStateManagerExtensions {
        /// <summary>
        /// The menu scene's parameters are the scene state manager's own, so the id is the
        /// parameter.
        /// </summary>
        public static int GetId (MenuSceneType sceneType, int parameter) {
            return parameter;
        }
    }
}
