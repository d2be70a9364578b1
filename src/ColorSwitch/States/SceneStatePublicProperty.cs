using Renrebex.Logic;

namespace Renrebex.ColorSwitch.States {
    public enum SceneStatePublicProperty {
        /// <summary>
        /// The scene layer, for GetActiveStateBehaviour.
        /// </summary>
        SCENE_MASTER_STATE_TYPE = (int)SceneStateManager.StateStackValues.SCENE,
        DIALOG_STATE_SWITCH_EVENT = DialogStates.STATES_PREFIX,
        NOTIFICATION_DIALOG_STATE_SWITCH_EVENT = 19,
        IAP_DIALOG_STATE_SWITCH_EVENT = 24,
        /// <summary>
        /// A parameter of the open dialog's UI sequence.
        /// </summary>
        DIALOG_UI_PARAMETER_1 = 25
    }
}
