/*
 * Aliases the main scene trigger and its level tree and pre-game values under level tree names.
 */
namespace Renrebex.ColorSwitch.States {
    public static class LevelTreeSceneStates {
        public const int STATES_PREFIX = MainSmController.Type;
        public const int NO_TRANSITION_STATE = (int)MainSmController.MainSmTriggerType.LevelTree;
        public const int PRE_GAME_STATE = (int)MainSmController.MainSmTriggerType.CustomLevel;
    }
}
