using System.Linq;
using Renrebex.ColorSwitch.Host;
using Renrebex.ColorSwitch.Rewards;
using Renrebex.ColorSwitch.States;
using Renrebex.ColorSwitch.States.Dialogs;
using Renrebex.ColorSwitch.States.Scene;
using Renrebex.Common;
using Renrebex.Logic;
using Renrebex.Social.Network;
using UnityEngine;
using Xunit;
using Assert = Xunit.Assert;

namespace Renrebex.ColorSwitch.Tests
{
    /// <summary>
    /// Social login and invite, messages, news and reward pop-ups, legal terms.
    /// </summary>
    public class SocialTests
    {
        const int Scene = (int)SceneStateManager.StateStackValues.SCENE;
        const int Dialogs = (int)SceneStateManager.StateStackValues.DIALOGS;
        const int PopUp = (int)SceneStateManager.StateStackValues.POPUP;
        const int Notification = (int)SceneStateManager.StateStackValues.NOTIFICATION;

        static Main Main => Manager<Main>.Instance;

        static SceneStateBehaviour Active (int layer)
        {
            return Manager<SceneStateManager>.Instance.GetActiveStateBehaviour (layer);
        }

        public SocialTests ()
        {
            SceneSetup.Build ();
        }

        /// <summary>
        /// Past level 7 and online, the level tree offers the login once; a login pays the
        /// login pack's coins in the reward pop-up and closes the dialog.
        /// </summary>
        [Fact]
        public void LevelTreeOffersLoginAndALoginIsRewarded ()
        {
            AppPlugin.IsNetworkAvailable = true;
            Main.LevelManager.DebugWorld11 ();

            Commands.Run ("Menu.Play");
            Assert.IsType<LoginDialogStateController> (Active (Dialogs));

            Commands.Run ("FbMessages.FB_LOG_IN_REQUEST");
            Main.SocialNetwork.SocialHelper.SignIn (new SocialFriend ("me", "Me"));
            Commands.Run ("frames 1");
            Assert.Null (Active (Dialogs));
            Assert.IsType<RewardPopUpSceneStateController> (Active (PopUp));
            Assert.Equal (100, CSCurrencyManager.GetBalance ("gc"));

            Commands.Run ("PopUp.Close");
            Assert.Null (Active (PopUp));
            Assert.IsType<LevelTreeSceneStateController> (Active (Scene));
        }

        /// <summary>
        /// The login and invite popups share one attempt a session, used up even when a check
        /// fails; an invite is only offered to a logged-in player who never sent one; offline nothing
        /// is offered.
        /// </summary>
        [Fact]
        public void LoginAndInvitePopupRules ()
        {
            CsFacebookLoginPopupManager popups = Main.FacebookLoginPopupManager;
            Main.LevelManager.DebugWorld11 ();
            Assert.False (popups.CanOpenFbInviteDialog ());
            Assert.False (popups.CanOpenFbLoginDialog ());

            AppPlugin.IsNetworkAvailable = true;
            Assert.False (popups.CanOpenFbLoginDialog ());

            SceneSetup.Build ();
            AppPlugin.IsNetworkAvailable = true;
            Main.LevelManager.DebugWorld11 ();
            Main.SocialNetwork.SocialHelper.SignIn (new SocialFriend ("me", "Me"));
            Assert.False (Main.FacebookLoginPopupManager.CanOpenFbLoginDialog ());
            Assert.True (Main.FacebookLoginPopupManager.CanOpenFbInviteDialog ());
            Assert.False (Main.FacebookLoginPopupManager.CanOpenFbInviteDialog ());

            SceneSetup.Build ();
            AppPlugin.IsNetworkAvailable = true;
            Main.LevelManager.DebugWorld11 ();
            Main.SocialNetwork.SocialHelper.SignIn (new SocialFriend ("me", "Me"));
            Commands.Run ("MessageId.MORE_GAMES_BUTTON_PRESSED");
            Commands.Run ("MessageId.INVITE_BUTTON");
            Assert.False (Main.FacebookLoginPopupManager.CanOpenFbInviteDialog ());
        }

        /// <summary>
        /// On the pre-game screen the login button needs the network; once logged in the
        /// leaderboard lists the player with their high score on the level.
        /// </summary>
        [Fact]
        public void PreGameLeaderboardShowsThePlayerAfterLogin ()
        {
            Main.LevelManager.DebugWorld11 ();
            Commands.Run ("Menu.Play");
            Commands.Run ("LevelTree.PlayLevel 6");
            var preGame = (PreGameSceneStateController) Active (Scene);
            GameLogic.GameData level = GameLogic.Board.GameManager.Instance.GameData;
            Main.LevelStatsManager.RestoreData (new[] { new GameLogic.LevelStatsData (level.WorldIndex, level.StageIndex, level.LevelIndex, 1234, 3, 0, null) });

            Commands.Run ("FbMessages.FB_LOG_IN_REQUEST");
            Assert.IsType<NotificationDialogStateController> (Active (Notification));
            Commands.Run ("Notification.Close");
            Assert.Null (preGame.UiController.LeaderboardFriends);

            Main.SocialNetwork.SocialHelper.SignIn (new SocialFriend ("me", "Me"));
            Social.LeaderboardCellData me = Assert.Single (preGame.UiController.LeaderboardFriends);
            Assert.True (me.ItsMe);
            Assert.Equal (1234, me.FriendScore);
        }

        /// <summary>
        /// The messages button opens the login dialog while logged out; logging in from it goes on
        /// to the messages. Offline the login button opens the no-internet notification.
        /// </summary>
        [Fact]
        public void MessagesButtonLogsInFirst ()
        {
            Commands.Run ("Menu.Play");
            Commands.Run ("LevelTreeSceneMessages.ON_MESSAGES_BUTTON_CLICKED");
            Assert.IsType<LoginDialogStateController> (Active (Dialogs));

            Commands.Run ("FbMessages.FB_LOG_IN_REQUEST");
            Assert.IsType<NotificationDialogStateController> (Active (Notification));
            Commands.Run ("Notification.Close");

            Main.SocialNetwork.SocialHelper.SignIn (new SocialFriend ("me", "Me"));
            Commands.Run ("frames 1");
            Assert.IsType<MessagesSceneStateController> (Active (Scene));
            Assert.Null (Active (Dialogs));
        }

        /// <summary>
        /// The messages list from the server; accepting a life below the maximum takes it
        /// and the screen's lives count shows it once the accept animation ends, sending a life
        /// answers a request, both leave the server; invite asks the social network.
        /// </summary>
        [Fact]
        public void MessagesAcceptAndSendLives ()
        {
            AppPlugin.IsNetworkAvailable = true;
            Main.MainGameLogic.UseLife ();
            Commands.Run ("MessageId.MORE_GAMES_BUTTON_PRESSED");
            Assert.IsType<MessagesSceneStateController> (Active (Scene));
            Assert.Equal (3, Main.MessagingManager.Messages.Count);

            Commands.Run ("MessageId.MESSAGES_ACCEPT 0");
            Assert.Equal (5, Main.MainGameLogic.Lives);
            Assert.Equal (2, Main.MessagingManager.Messages.Count);
            var energy = Commands.Field<UI.Controller.Energy.EnergyTextController> (((MessagesSceneStateController) Active (Scene)).UiController, "EnergyTextController");
            Assert.Equal ("5", Commands.Field<UnityEngine.UI.Text> (energy, "LivesText").text);

            int request = Main.MessagingManager.Messages.ToList ().FindIndex (m => m.Type == "LIFE_NEEDS");
            object sent = Active (Scene).GetComponentInChildren<Renrebex.UI.ScrollViewController> (true)[request];
            Commands.Run ("MessageId.MESSAGES_SEND " + request);
            Assert.Equal (new[] { "LIFE_GIVE" }, Main.MessagingManager.Messages.Select (m => m.Type));
            // A tap on the sent message's cell, no longer listed, leaves nothing animating.
            Manager<MessageEventManager>.Instance.Post (Commands.MessageIdOf ("MessageId.MESSAGES_SEND"), 0, 0, 0f, 0f, null, sent);
            Commands.Run ("frames 1");
            Assert.False (((MessagesSceneStateController) Active (Scene)).UiController.AreCellsAnimating);

            Commands.Run ("MessageId.INVITE_BUTTON");
            Assert.Equal (1, Main.SocialNetwork.SocialHelper.InviteCount);

            Commands.Run ("MessageId.BACK_BUTTON");
            Assert.IsType<LevelTreeSceneStateController> (Active (Scene));
            Assert.Single (Main.MessagingManager.Messages);
        }

        /// <summary>
        /// At full lives an accept keeps the message and the lives; offline, invite opens the
        /// no-internet notification and invites nobody.
        /// </summary>
        [Fact]
        public void AcceptAtMaxLivesAndOfflineInviteDoNothing ()
        {
            Commands.Run ("MessageId.MORE_GAMES_BUTTON_PRESSED");
            Commands.Run ("MessageId.MESSAGES_ACCEPT 0");
            Assert.Equal (3, Main.MessagingManager.Messages.Count);
            Assert.Equal (5, Main.MainGameLogic.Lives);

            Commands.Run ("MessageId.INVITE_BUTTON");
            Assert.IsType<NotificationDialogStateController> (Active (Notification));
            Assert.Equal (0, Main.SocialNetwork.SocialHelper.InviteCount);
        }

        /// <summary>
        /// A confirmed restore puts the saved level results in place of the current ones.
        /// </summary>
        [Fact]
        public void ConfirmedRestorePutsTheSavedLevelStatsBack ()
        {
            Main.UserStateRestoreHelper.PendingRestore = new RestoreDialogStateData { LevelStats = new[] { new GameLogic.LevelStatsData (0, 0, 2, 900, 2, 1, null) } };
            Commands.Run ("frames 1");
            Commands.Run ("MessageId.RESTORE_BUTTON");
            Commands.Run ("MessageId.DECISION_YES");
            Assert.Equal (900, Main.LevelStatsManager.HighScore (0, 0, 2));
            Assert.False (Main.UserStateRestoreHelper.IsRestoreReady);
            Assert.Null (Active (Dialogs));
        }

        /// <summary>
        /// News opened from the level tree has nothing to show and closes, leaving the music
        /// as it was; each kind of reward queued shows in turn in the reward pop-up until it is closed.
        /// </summary>
        [Fact]
        public void NewsClosesAndRewardsShowUntilClosed ()
        {
            AppPlugin.IsNetworkAvailable = true;
            Commands.Run ("Menu.Play");
            Commands.Run ("LevelTreeSceneMessages.ON_NEWS_BUTTON_CLICKED");
            Assert.Null (Active (PopUp));
            Assert.False (Manager<Gameplay.Audio.GameAudioManager>.Instance.UserMusicMute);

            object closed = null;
            Main.EventBus.AddListener (GameEvents.REWARD_POPUP_CLOSED, reward => closed = reward);
            var rewards = new RewardData[] { new VideoRewardData ("gc", 5), new IapRewardData (Purchasing.IapPacks.CoinPurse, 50), new CoinRewardData (10) };
            foreach (RewardData reward in rewards) {
                Main.RewardDataQueue.Enqueue (reward);
            }
            foreach (RewardData reward in rewards) {
                Commands.Run ("frames 120");
                Assert.IsType<RewardPopUpSceneStateController> (Active (PopUp));
                Commands.Run ("PopUp.Back");
                Assert.Same (reward, closed);
            }
            Assert.Null (Active (PopUp));
        }

        /// <summary>
        /// The menu's settings open settings, whose cell opens legal terms on its options
        /// list; links open only when online (else the no-internet notification), back leaves a
        /// sub-screen first, then returns to settings and from there to the menu.
        /// </summary>
        [Fact]
        public void LegalTermsLinksSubScreensAndBack ()
        {
            Commands.Run ("Menu.Settings");
            Assert.IsType<SettingsSceneStateController> (Active (Scene));
            Commands.Run ("Settings.Cell");
            var legal = Assert.IsType<LegalTermsSceneStateController> (Active (Scene));
            Assert.False (legal.UiController.IsInSubScreen);

            Commands.Run ("UiMessageEvents.GoToHomepage");
            Assert.IsType<NotificationDialogStateController> (Active (Notification));
            Assert.Empty (Application.OpenedURLs);
            Commands.Run ("Notification.Close");

            AppPlugin.IsNetworkAvailable = true;
            Commands.Run ("UiMessageEvents.HomeButton " + (int)LegalTermsSceneStateController.MessageEventHeader.PrivacyPolicy);
            Assert.Single (Application.OpenedURLs);

            Commands.Run ("UiMessageEvents.HomeButton " + (int)LegalTermsSceneStateController.MessageEventHeader.ChildSafe);
            Commands.Run ("MessageId.BACK_BUTTON");
            Assert.IsType<LegalTermsSceneStateController> (Active (Scene));
            Commands.Run ("MessageId.BACK_BUTTON");
            Assert.IsType<SettingsSceneStateController> (Active (Scene));
            Commands.Run ("MessageId.BACK_BUTTON");
            Assert.IsType<MenuSceneStateController> (Active (Scene));
        }
    }
}
