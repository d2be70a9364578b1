using System.Collections.Generic;
using Renrebex.ColorSwitch.GameLogic;

namespace Renrebex.ColorSwitch.Social
{
    /// <summary>
    /// The player's friends on the social network and their results per level.
    /// </summary>
    public class CsSocialUserManager
    {
        public LevelStatsManager LevelStatsManager { private get; set; }

        public List<CsSocialUser> Friends { get; private set; } = new List<CsSocialUser>();

        /// <summary>
        /// A new list of the friends who reached the level.
        /// </summary>
        public List<CsSocialUser> PrepareFriendsForLevel(int world, int stage, int level)
        {
            return Friends.FindAll(friend => friend.World > world
                || (friend.World == world && (friend.Stage > stage || (friend.Stage == stage && friend.Level >= level))));
        }

        /// <summary>
        /// The user's high score on the level, 0 when none; the player's own comes from the level
        /// stats.
        /// </summary>
        public int GetFriendScoreForLevel(CsSocialUser user, int world, int stage, int level)
        {
            if (user.LevelStats == null)
            {
                return LevelStatsManager.HighScore(world, stage, level);
            }
            LevelStatsData stats = user.LevelStats.Find(s => s.World == world && s.Stage == stage && s.Level == level);
            return stats == null ? 0 : stats.HighScore;
        }
    }
}
