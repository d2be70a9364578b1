using System.Collections.Generic;
using Renrebex.ColorSwitch.GameLogic;
using Renrebex.Social.Network;

namespace Renrebex.ColorSwitch.Social
{
    /// <summary>
    /// A player on the social network with their progress (the level they reached) and their
    /// level results; null results mean the player on this device.
    /// </summary>
    public class CsSocialUser
    {
        public CsSocialUser(string socialId, int world, int stage, int level, string userId, string name, string pictureUrl, SocialFriend socialFriend, List<LevelStatsData> levelStats)
        {
            SocialId = socialId;
            World = world;
            Stage = stage;
            Level = level;
            UserId = userId;
            Name = name;
            PictureUrl = pictureUrl;
            SocialFriend = socialFriend;
            LevelStats = levelStats;
        }

        public string SocialId { get; private set; }

        public int World { get; private set; }

        public int Stage { get; private set; }

        public int Level { get; private set; }

        public string UserId { get; private set; }

        public string Name { get; private set; }

        public string PictureUrl { get; private set; }

        public SocialFriend SocialFriend { get; private set; }

        public List<LevelStatsData> LevelStats { get; private set; }
    }
}
