/*
 * Re-exports the dialog states prefix under the DIALOGS name.
 */
namespace Renrebex.ColorSwitch.States {
    public static class SceneStatePrefixes {
        public const int DIALOGS = DialogStates.STATES_PREFIX;
    }
}
