using Renrebex.Social.Network;
using Renrebex.Util;

namespace Renrebex.ColorSwitch.Social.Network
{
    /// <summary>
    /// The game's view of the social network login, and whether the player ever invited a friend.
    /// </summary>
    public class CsFacebookHelper
    {
        private const string HasEverInvitedAnyoneKey = "CsFacebookHelper.HasEverInvitedAnyone";

        public SocialNetwork SocialNetwork { private get; set; }

        public bool Available
        {
            get { return SocialNetwork.SocialHelper.Available; }
        }

        public bool LoggedIn
        {
            get { return SocialNetwork.SocialHelper.LoggedIn; }
        }

        /// <summary>
        /// Kept in user prefs; the first invite is rewarded.
        /// </summary>
        public bool HasEverInvitedAnyone
        {
            get { return UserPrefs.GetInt(HasEverInvitedAnyoneKey, 0) != 0; }
        }

        public void LogIn()
        {
            SocialNetwork.SocialHelper.LogIn();
        }
    }
}
