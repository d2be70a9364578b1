/*
 * Exposes the main state machine's trigger type as the state switch property.
 */
namespace Renrebex.ColorSwitch.States {
    public enum ScenePublicProperty {
        STATE_SWITCH_EVENT = MainSmController.Type
    }
}
