using Renrebex.Logic;

namespace Renrebex.ColorSwitch.States {
    /// <summary>
    /// Values of the dialog trigger.
    /// </summary>
    public enum DialogsStates {
        /// <summary>
        /// Closes the dialog.
        /// </summary>
        NO_DIALOG = 1,
        RESTORE_DIALOG = SceneStateManager.TriggerShowDialog,
        BOOSTER_PURCHASE_DIALOG = 3
    }
}
