namespace Renrebex.ColorSwitch.Social
{
    /// <summary>
    /// One leaderboard row: a user and their score on the level.
    /// </summary>
    public class LeaderboardCellData
    {
        public LeaderboardCellData(bool itsMe, CsSocialUser user, int friendScore)
        {
            ItsMe = itsMe;
            User = user;
            FriendScore = friendScore;
        }

        /// <summary>
        /// True for the player's own row.
        /// </summary>
        public bool ItsMe { get; private set; }

        public CsSocialUser User { get; private set; }

        public int FriendScore { get; private set; }
    }
}
