/*
 * Adds a Facebook and friends-leaderboard panel on top of the common game scene controller.
 * Entering the state subscribes to Facebook initialization, IAP updates and social user reloads,
 * and leaving removes the same listeners. RefreshFacebookUi decides panel, login button and
 * content offset from the level number and login state, and builds a score-sorted leaderboard of
 * friends plus the player for the level in GameData. Login and invite requests are blocked with a
 * no-connection dialog when the network is down.
 */
using Renrebex.ColorSwitch.Messaging;
using Renrebex.ColorSwitch.Promo.News;
using Renrebex.ColorSwitch.Purchasing;
using Renrebex.ColorSwitch.Social;
using Renrebex.ColorSwitch.States.Dialogs;
using Renrebex.ColorSwitch.Ui.Cell;
using Renrebex.ColorSwitch.Utils;
using Renrebex.Common;
using Renrebex.Grid.Iap;
using Renrebex.Logic;
using Renrebex.Promo.News.Manual;
using Renrebex.Social.Network;
using Renrebex.Social.Service.Fb;
using System;
using System.Collections.Generic;

namespace Renrebex.ColorSwitch.States.Scene {
    public class LeaderboardConnectSceneStateController<T, D> : CommonGameSceneStateController<T, D> where T : PrePostSceneStateUiController where D : SceneStatePersistentData, new() {
        /// <summary>
        /// Level the panel and leaderboard describe; this class never sets it, so a subclass must
        /// assign it before RefreshFacebookUi or PopulateUserList run.
        /// </summary>
        protected Renrebex.ColorSwitch.GameLogic.GameData GameData;

        protected override void OnStateEnter(Type previousStateType, object userData) {
            base.OnStateEnter(previousStateType, userData);
            // Each listener added here is removed in OnStateExit with the same method; a mismatch
            // would leave this controller receiving events after exit.
            Manager<Main>.Instance.EventBus.AddListener(FbMessages.INITIALIZED, RefreshFacebookUi);
            Manager<Main>.Instance.EventBus.AddListener(GridEvents.iapUpdated, RefreshFacebookUi);
            Manager<Main>.Instance.EventBus.AddListener(CsPackageEvents.SocialUsersReloaded, TryToPopulateUserList);

            bool facebookAvailable = Manager<Main>.Instance.FacebookHelper.Available;
            InitGetGoldLabel(facebookAvailable);
            InitInviteFriends(facebookAvailable);
        }
        private void InitGetGoldLabel(bool facebookAvailable) {
            // When Facebook is unavailable the gold label is left as it is.
            if (!facebookAvailable) {
                return;
            }
            bool facebookLoginRewarded = Manager<Main>.Instance.CurrencyManager.CurrencyState.FacebookLoginRewarded;
            // The gold label shows only while the Facebook login reward has not been granted, with
            // the currency amount of the FacebookLogin pack as its text.
            UiController.SetGoldLabelVisibility(!facebookLoginRewarded);
            if (facebookLoginRewarded) {
                return;
            }
            GridIapPack facebookLoginPack = Manager<Main>.Instance.GridIapPackManager.GetPack(IapPacks.FacebookLogin.Id);
            int currencyAmountFacebookLoginPack = CsPurchaseHelper.GetCurrencyAmount(IapPacks.FacebookLogin, facebookLoginPack);
            UiController.SetGoldLabelText(currencyAmountFacebookLoginPack);
        }
        private void InitInviteFriends(bool facebookAvailable) {
            if (!facebookAvailable) {
                return;
            }
            bool supported = Manager<Main>.Instance.SocialNetwork.SocialHelper.NativeInviteSupport;
            UiController.SetVisibilityForInviteFriends(supported);
        }
        protected override void OnStateExit(Type nextStateType) {
            base.OnStateExit(nextStateType);
            Manager<Main>.Instance.EventBus.RemoveListener(FbMessages.INITIALIZED, RefreshFacebookUi);
            Manager<Main>.Instance.EventBus.RemoveListener(GridEvents.iapUpdated, RefreshFacebookUi);
            Manager<Main>.Instance.EventBus.RemoveListener(CsPackageEvents.SocialUsersReloaded, TryToPopulateUserList);
        }
        public override bool OnMessageEvent(MessageEvent msgEvent) {
            switch (msgEvent.EventId) {
                case FbMessages.FB_LOG_IN_REQUEST:
                    // Offline, the no-connection dialog opens and the message is still reported as
                    // handled.
                    if (!OpenNoConnectionDialogIfNeeded()) {
                        return true;
                    }
                    Manager<Main>.Instance.FacebookHelper.LogIn();
                    return true;
                case GenericPackageMessages.INVITE_FRIENDS_MESSAGE: {
                        if (!OpenNoConnectionDialogIfNeeded()) {
                        return true;
                    }
                        // Invites run only where the social helper reports native invite support.
                        if (Manager<Main>.Instance.SocialNetwork.SocialHelper.NativeInviteSupport) {
                            Manager<Main>.Instance.SocialNetwork.SocialHelper.InviteFriends();
                        }
                        return true;
                    }
            }
            return base.OnMessageEvent(msgEvent);
        }
        protected void RefreshFacebookUi(object eventData) {
            // The social panel appears only from display level 6 up; below that it is hidden, the
            // content offset is cleared and the leaderboard is left untouched.
            bool socialPanelAllowed = GameData.DisplayLevel >= 6;
            if (socialPanelAllowed) {
                bool facebookAvailable = Manager<Main>.Instance.FacebookHelper.Available;

                bool loggedIn = Manager<Main>.Instance.FacebookHelper.LoggedIn;
                UiController.SetVisibilityForFbButton(!loggedIn && facebookAvailable);

                bool leaderboardShown = PopulateUserList();
                // The content is offset when Facebook is available and either the login button
                // shows or a leaderboard was built; for example available, logged in and no
                // current social user gives no offset.
                UiController.SetContentOffset(facebookAvailable && (!loggedIn || leaderboardShown));
            } else {
                UiController.SetContentOffset(false);
            }
            UiController.SetVisibilityForFacebookPanel(socialPanelAllowed);
            UiController.ApplyContentOffset();
        }
        private bool OpenNoConnectionDialogIfNeeded() {
            // Returns true when the network is available; otherwise queues the notification
            // dialog, passing this controller in its data, and returns false.
            bool hasConnection = AppPlugin.IsNetworkAvailable;
            if (!hasConnection) {
                NotificationDialogStateData notificationDialogData = new NotificationDialogStateData(NotificationDialogStateData.NotificationDialogType.NoInternetConnection, this);
                Manager<SceneStateManager>.Instance.SetParameterIntTrigger((int)SceneStatePublicProperty.NOTIFICATION_DIALOG_STATE_SWITCH_EVENT, (int)DialogStateSwitchEvent.OPEN_NOTIFICATION_DIALOG, notificationDialogData);
            }
            return hasConnection;
        }

        private void TryToPopulateUserList(object eventData) {
            // Adapts PopulateUserList to the event listener signature and drops its result.
            PopulateUserList();
        }
        private bool PopulateUserList() {
            List<CsSocialUser> friendsByLevel = Manager<Main>.Instance.SocialUserManager.PrepareFriendsForLevel(GameData.WorldIndex, GameData.StageIndex, GameData.LevelIndex);
            SocialFriend thisSocialUser = Manager<Main>.Instance.SocialNetwork.SocialHelper.User;
            // Without a current social user no self entry can be made, so the leaderboard is
            // hidden and RefreshFacebookUi sees false.
            if(thisSocialUser == null) {
                UiController.SetVisibilityForLeaderboard(false);
                return false;
            }
            CsSocialUser selfUser = new CsSocialUser(thisSocialUser.Id, GameData.WorldIndex, GameData.StageIndex, GameData.LevelIndex, "fakeId", null, null, thisSocialUser, null);
            // The player is appended as an entry for the same level so their own score ranks among
            // the friends.
            friendsByLevel.Add(selfUser);
            List<LeaderboardCellData> friendCells = CreateAndSortLeaderboardCells(friendsByLevel, thisSocialUser, GameData);
            UiController.SetVisibilityForLeaderboard(true);
            UiController.SetLeaderboardFriends(friendCells);
            return true;
        }
        private List<LeaderboardCellData> CreateAndSortLeaderboardCells(List<CsSocialUser> friendsByLevel, SocialFriend thisSocialUser, Renrebex.ColorSwitch.GameLogic.GameData gameData) {
            List<LeaderboardCellData> cells = new List<LeaderboardCellData>();
            CsSocialUserManager socialUserManager = Manager<Main>.Instance.SocialUserManager;
            for (int i = 0; i < friendsByLevel.Count; i++) {
                CsSocialUser user = friendsByLevel[i];
                // Marks the entry whose SocialFriend is the current user, compared with ==.
                bool itsMe = thisSocialUser == user.SocialFriend;
                int friendScore = socialUserManager.GetFriendScoreForLevel(user, gameData.WorldIndex, gameData.StageIndex, gameData.LevelIndex);
                // Entries with a score of 0 or less, the player's included, are left out of the
                // leaderboard.
                if(friendScore > 0) {
                    cells.Add(new LeaderboardCellData(itsMe, user, friendScore));
                }
            }
            // Sorts by score, highest first: scores 120, 300 and 50 come out as 300, 120, 50;
            // List.Sort is not stable, so equal scores may appear in any order.
            cells.Sort((LeaderboardCellData x, LeaderboardCellData y) => { return y.FriendScore.CompareTo(x.FriendScore); });

            return cells;
        }
    }
}
