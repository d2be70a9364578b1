using Renrebex.ColorSwitch.Messaging;
using Renrebex.ColorSwitch.Purchasing;
using Renrebex.ColorSwitch.Rewards;
using Renrebex.ColorSwitch.States;
using Renrebex.Event;
using Renrebex.Grid.Iap;
using Renrebex.Social.Network;
using Renrebex.Util;

namespace Renrebex.ColorSwitch.Social.Network
{
    /// <summary>
    /// The game's view of the social network login, and whether the player ever invited a friend.
    /// The first login is rewarded with the coins of the FacebookLogin pack.
    /// </summary>
    public class CsFacebookHelper
    {
        private const string HasEverInvitedAnyoneKey = "CsFacebookHelper.HasEverInvitedAnyone";

        public SocialNetwork SocialNetwork { private get; set; }
        public EventBus EventBus { private get; set; }
        public CSCurrencyManager CurrencyManager { private get; set; }
        public GridIapPackManager GridIapPackManager { private get; set; }
        public RewardDataQueue RewardDataQueue { private get; set; }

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

        /// <summary>
        /// Starts following the social network's login and invites.
        /// </summary>
        public void Init()
        {
            SocialNetwork.SocialHelper.OnLoginStateChanged += OnLoginStateChanged;
            SocialNetwork.SocialHelper.OnInviteSent += OnInviteSent;
        }

        public void LogIn()
        {
            SocialNetwork.SocialHelper.LogIn();
        }

        private void OnInviteSent()
        {
            UserPrefs.SetInt(HasEverInvitedAnyoneKey, 1);
            UserPrefs.SaveDelayed();
        }

        /// <summary>
        /// Pays the login reward once, then tells the game that the login changed and that the
        /// friends were loaded again.
        /// </summary>
        private void OnLoginStateChanged()
        {
            if (LoggedIn && !CurrencyManager.CurrencyState.FacebookLoginRewarded)
            {
                int amount = CsPurchaseHelper.GetCurrencyAmount(IapPacks.FacebookLogin, GridIapPackManager.GetPack(IapPacks.FacebookLogin.Id));
                CurrencyManager.GotFreeCurrency(IapPacks.FacebookLogin.CurrencyId, amount, "reward", "social-login");
                CurrencyManager.CurrencyState.FacebookLoginRewarded = true;
                RewardDataQueue.Enqueue(new IapRewardData(IapPacks.FacebookLogin, amount));
            }
            EventBus.FireEvent((int)EventName.ON_LOGIN_STATE_CHANGE, LoggedIn);
            EventBus.FireEvent(CsPackageEvents.SocialUsersReloaded);
        }
    }
}
