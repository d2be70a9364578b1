/*
 * Message ids of the level tree's messages, vote and news buttons; news has its own fixed id.
 */
namespace Renrebex.ColorSwitch.States {
    public static class LevelTreeSceneMessages {
        public const int ON_MESSAGES_BUTTON_CLICKED = Renrebex.MessageEvents.LevelTree.Messages;
        /// <summary>
        /// IntData0 is the vote.
        /// </summary>
        public const int BTN_VOTE_CLICKED = Renrebex.MessageEvents.LevelTree.Vote;
        public const int ON_NEWS_BUTTON_CLICKED = 1023;
    }
}
