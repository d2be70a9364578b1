/*
 * SwitchScene reuses the main trigger type. So the settings scene's legal cell fires that trigger
 * with LegalTermsScene, the int value 2.
 */
namespace Renrebex.ColorSwitch.States {
    /// <summary>
    /// Trigger ids of the legal terms screen.
    /// </summary>
    public static class SceneStateMachine {
        public enum SceneParameterEvents {
            SwitchScene = MainSmController.Type,
            OpenDialogWithData = (int)SceneStatePublicProperty.NOTIFICATION_DIALOG_STATE_SWITCH_EVENT
        }

        /// <summary>
        /// Int values passed with SwitchScene to choose the target scene.
        /// </summary>
        public const int SettingsScene = 9;
        public const int LegalTermsScene = 2;
        public const int NotificationDialogScene = (int)DialogStateSwitchEvent.OPEN_NOTIFICATION_DIALOG;
    }
}
