using Renrebex.Logic;

namespace Renrebex.ColorSwitch.States {
    public static class MenuSceneStates {
        /// <summary>
        /// The dialog layer, for GetActiveStateBehaviour.
        /// </summary>
        public const int DialogStates = (int)SceneStateManager.StateStackValues.DIALOGS;
    }
}
