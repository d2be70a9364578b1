/*
 * Two scene message ids: one fixed, one borrowed from the shared menu event.
 */
namespace Renrebex.ColorSwitch.States {
    public static class SceneMessages {
        public const int APPLY_BUTTON_CLICKED = 1022;
        public const int TO_INTRO = Renrebex.MessageEvents.Scene.Menu;
    }
}
