/*
 * Decides whether the Facebook login popup or the invite popup may open right now. Each public
 * check first applies its own login-state rule, and then both share DidPassCommonConditions. That
 * method permits one evaluation per session and throttles by install age, level, open dialogs,
 * pending news and network. When every check passes, the show time is stored in UserPrefs. Init
 * must run before the first check so that the daily throttle compares against the saved time
 * instead of DateTime.MinValue.
 */
using Renrebex.ColorSwitch.GameLogic;
using Renrebex.ColorSwitch.Social.Network;
using Renrebex.Event;
using Renrebex.Purchase;
using Renrebex.Social.Network;
using Renrebex.Util;
using Object = UnityEngine.Object;
using Renrebex.Common;
using Renrebex.ColorSwitch.Utils;
using System;

namespace Renrebex.ColorSwitch
{
    public class CsFacebookLoginPopupManager
    {
        /// <summary>
        /// Compared with the displayed level, so level 6 is rejected and level 7 passes.
        /// </summary>
        private const int ShowFbLoginAtLevel = 7;
        private const string LastShownTimeKey = "CsFacebookLoginPopupManager.LastShownTimeKey";
        private const string HasLoggedInKey = "CsFacebookLoginPopupManager.HasLoggedInKey";

        private bool LoginAttemptDoneThisSession;
        private DateTime LastShownTime;

        public CSAutoNewsManager AutoNewsManager { private get; set; }
        public AppSession AppSession { private get; set; }
        public EventBus EventBus { private get; set; }
        public SocialNetwork SocialNetwork { private get; set; }
        public CSCurrencyManager CurrencyManager { private get; set; }
        public LevelManager LevelManager { private get; set; }
        public CsFacebookHelper FacebookHelper { private get; set; }
        public AbstractPurchaseManager PurchaseManager { get; set; }

        public void Init()
        {
            LastShownTime = UserPrefs.GetDateTime(LastShownTimeKey, DateTime.MinValue);
        }

        private bool DidPassCommonConditions()
        {
            if (LoginAttemptDoneThisSession)
            {
                return false;
            }
            // The flag is set before any other condition, so the first call in a session uses up
            // the chance even when a later check fails. The login and invite checks share that
            // single chance.
            LoginAttemptDoneThisSession = true;
            

            // Was that plugin available? Required if not
            if (!SocialNetwork.SocialHelper.Available)
            {
                return false;
            }

            // Are we running news ticker?
            if (AutoNewsManager.IsNewsPending || AutoNewsManager.IsNewsReady)
            {
                return false;
            }

            // A dialog is already open
            if (SceneStateUtils.IsAnyDialogOpen)
            {
                return false;
            }

            // Player did pass required level?
            if (LevelManager.GetDisplayCurrentLevel() < ShowFbLoginAtLevel)
            {
                return false;
            }

            DateTime now = DateTime.UtcNow;

            // Within the first 14 days after FirstStartTime, only the session flag limits showing.
            // After that, the popup is skipped from day 28 to day 35 and otherwise shown at most
            // once per 24 hours. For example, installed 20 days ago and last shown 10 hours ago
            // gives false, and installed 30 days ago gives false whatever the last time.
            if (MoreThanTwoWeeksPassedSinceInstall(now))
            {
                if (IsFifthWeek(now)) return false;

                if ((now - LastShownTime) < TimeSpan.FromDays(1.0f))
                {
                    return false;
                }
            }

            // Is there internet? Required since we can't do much without it
            if (!AppPlugin.IsNetworkAvailable)
            {
                return false;
            }

            // Only a fully passing check records the time, so rejected calls do not restart the
            // one-day wait.
            LastShownTime = now;
            UserPrefs.SetDateTime(LastShownTimeKey, LastShownTime);
            UserPrefs.SaveDelayed();
            return true;
        }

        public bool CanOpenFbLoginDialog()
        {
            // If user logged in, no need to ask him to
            if (SocialNetwork.SocialHelper.LoggedIn)
            {
                return false;
            }

            //if IAP is not ready do not show fb login popup
            if(!PurchaseManager.GridIapPackManager.Ready)
                {
                return false;
            }

            // Did user already have a chance to be rewarded? Then we are showing tthe popup only once in a life
            if (CurrencyManager.CurrencyState.FacebookLoginRewarded)
            {
                return false;
            }

            if (!DidPassCommonConditions())
            {
                return false;
            }

            return true;
        }

        public bool CanOpenFbInviteDialog()
        {
            if (!SocialNetwork.SocialHelper.LoggedIn)
            {
                return false;
            }

            // Never invited any one? We have a reward for that
            if (FacebookHelper.HasEverInvitedAnyone)
            {
                return false;
            }

            if (!DidPassCommonConditions())
            {
                return false;
            }

            return true;
        }

        private bool IsFifthWeek(DateTime now)
        {
            TimeSpan appPlayedFor = now - AppSession.FirstStartTime;
            // Both bounds are strict, so exactly 28 or exactly 35 days after first start count as
            // outside the fifth week.
            return appPlayedFor > TimeSpan.FromDays(28.0f) && appPlayedFor < TimeSpan.FromDays(35.0f);
        }

        private bool MoreThanTwoWeeksPassedSinceInstall(DateTime now)
        {
            TimeSpan appPlayedFor = now - AppSession.FirstStartTime;
            return appPlayedFor > TimeSpan.FromDays(14.0f);
        }
    }
}
