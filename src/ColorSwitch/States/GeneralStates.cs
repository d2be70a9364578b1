/*
 * Holds the trigger value of the update banner dialog state.
 */
namespace Renrebex.ColorSwitch.States {
    public static class GeneralStates {
        public const int UPDATE_BANNER_STATE = 1;
    }
}
