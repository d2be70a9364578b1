/*
 * Message ids for the scene back button and for an application pause.
 */
namespace Renrebex.ColorSwitch.States {
    public enum CommonMessageIds {
        MSG_BACK_BUTTON = Renrebex.MessageEvents.Scene.Back,
        MSG_APPLICATION_PAUSED = 1016
    }
}
