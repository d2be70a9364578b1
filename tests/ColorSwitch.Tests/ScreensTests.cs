using System.Collections.Generic;
using Renrebex.ColorSwitch.GameLogic;
using Renrebex.ColorSwitch.Gameplay.Audio;
using Renrebex.ColorSwitch.Host;
using Renrebex.ColorSwitch.States;
using Renrebex.ColorSwitch.States.Dialogs;
using Renrebex.ColorSwitch.States.Scene;
using Renrebex.ColorSwitch.Ui;
using Renrebex.Common;
using Renrebex.Logic;
using UnityEngine;
using Xunit;
using Assert = Xunit.Assert;

namespace Renrebex.ColorSwitch.Tests
{
    public class ScreensTests
    {
        static Main Main => Manager<Main>.Instance;

        static SceneStateBehaviour Shown (SceneStateManager.StateStackValues layer)
        {
            return Manager<SceneStateManager>.Instance.GetActiveStateBehaviour ((int) layer);
        }

        static SceneStateBehaviour Scene => Shown (SceneStateManager.StateStackValues.SCENE);
        static SceneStateBehaviour Dialog => Shown (SceneStateManager.StateStackValues.DIALOGS);

        /// <summary>
        /// The menu shows its version; back asks to exit, no keeps the menu; play opens the
        /// level tree, and the messages button the messages.
        /// </summary>
        [Fact]
        public void MenuShowsVersionAsksBeforeExitAndOpensTreeAndMessages ()
        {
            SceneSetup.Build ();
            Assert.IsType<MenuSceneStateController> (Scene);
            Assert.Equal ("1.0", Scene.GetComponentInChildren<UnityEngine.UI.Text> (true).text);

            Commands.Run ("MessageId.BACK_BUTTON");
            Assert.IsType<ExitAppDialogStateController> (Dialog);
            Commands.Run ("ExitAppDialog.Continue");
            Assert.Null (Dialog);
            Assert.False (AppPlugin.IsInBackground);

            Commands.Run ("Menu.Play");
            Assert.IsType<LevelTreeSceneStateController> (Scene);
            Commands.Run ("Scene.Menu");
            Commands.Run ("MessageId.MORE_GAMES_BUTTON_PRESSED");
            Assert.IsType<MessagesSceneStateController> (Scene);
        }

        /// <summary>
        /// The menu's links open only when online.
        /// </summary>
        [Fact]
        public void MenuLinksOpenOnlyOnline ()
        {
            SceneSetup.Build ();
            Commands.Run ("press MenuSceneStateUiController.OpenEULA");
            Assert.Empty (Application.OpenedURLs);

            AppPlugin.IsNetworkAvailable = true;
            Commands.Run ("press MenuSceneStateUiController.OpenPrivacyPolicy");
            Assert.Equal (new[] { "http://company.example/privacy-policy/" }, Application.OpenedURLs);
        }

        /// <summary>
        /// A locked level's button does nothing; an unlocked one opens that level's
        /// pre-game, or without lives the life dialog; the worlds page; the menu dialog opens and
        /// closes.
        /// </summary>
        [Fact]
        public void LevelTreeStartsLevelsAndPagesWorlds ()
        {
            SceneSetup.Build ();
            Commands.Run ("Menu.Play");

            Assert.Equal ("level 2 is locked", Commands.Run ("LevelTree.PlayLevel 2"));
            Assert.IsType<LevelTreeSceneStateController> (Scene);
            GameplayTests.Unlock (2);
            Commands.Run ("LevelTree.PlayLevel 2");
            Assert.IsType<PreGameSceneStateController> (Scene);
            Assert.Equal (2, GameLogic.Board.GameManager.Instance.GameData.DisplayLevel);
            Commands.Run ("Scene.Back");
            Assert.IsType<LevelTreeSceneStateController> (Scene);

            var tree = Scene.GetComponent<LevelTreeSceneStateUiController> ();
            Commands.Run ("LevelTree.Next");
            Commands.Run ("LevelTree.Next");
            Commands.Run ("LevelTree.Previous");
            Assert.Equal (1, tree.WorldIndex);

            Commands.Run ("LevelTree.Menu");
            Assert.IsType<MenuDialogStateController> (Dialog);
            Commands.Run ("MessageEventIds.BACK_BUTTON_PRESS");
            Assert.Null (Dialog);

            for (int i = 0; i < Main.MainGameLogic.MaxLives; i++) {
                Main.MainGameLogic.UseLife ();
            }
            Commands.Run ("LevelTree.PlayLevel 1");
            Assert.IsType<LifePurchaseDialogStateController> (Dialog);
            Assert.IsType<LevelTreeSceneStateController> (Scene);
        }

        /// <summary>
        /// News and the roulette need the network; offline they show the no-internet
        /// notification, which closes.
        /// </summary>
        [Fact]
        public void OfflineRouletteShowsNoInternetUntilClosed ()
        {
            SceneSetup.Build ();
            Commands.Run ("Menu.Play");

            Commands.Run ("LevelTree.Roulette");
            Assert.IsType<NotificationDialogStateController> (Shown (SceneStateManager.StateStackValues.NOTIFICATION));
            Commands.Run ("Notification.Close");
            Assert.Null (Shown (SceneStateManager.StateStackValues.NOTIFICATION));

            AppPlugin.IsNetworkAvailable = true;
            Commands.Run ("LevelTree.Roulette");
            Assert.IsType<RouletteDialogStateController> (Dialog);
        }

        /// <summary>
        /// The move reward animation plays; back skips it to its end, which posts the end.
        /// </summary>
        [Fact]
        public void MoveRewardAnimationCanBeSkipped ()
        {
            SceneSetup.Build ();
            Manager<SceneStateManager>.Instance.SetParameterIntTrigger (SceneState.Game, 6, new MoveRewardSceneStateData (default (Storyboard.MoveRewardType)));
            var sequence = Scene.GetComponentInChildren<Starlite.Raven.RavenSequence> (true);
            Commands.Run ("frames 1");
            Assert.True (sequence.Playing);
            // Long enough that only a skip ends it within the line's frames.
            sequence.Duration = 60f;

            Commands.Run ("MessageId.BACK_BUTTON");

            Assert.False (sequence.Playing);
            Assert.Null (sequence.e_OnEndDelegate);
        }

        /// <summary>
        /// The menu dialog's music and sound toggles, which show the player's settings when
        /// it opens again; the exit dialog mutes the music while open and yes sends the app to the
        /// background.
        /// </summary>
        [Fact]
        public void MenuDialogTogglesMusicAndSoundAndExitDialogMutesMusicWhileOpen ()
        {
            SceneSetup.Build ();
            GameAudioManager audio = Manager<GameAudioManager>.Instance;
            Commands.Run ("Menu.Play");
            Commands.Run ("LevelTree.Menu");
            Commands.Run ("Menu.MusicOff");
            Assert.True (audio.UserMusicMute);
            Commands.Run ("Menu.MusicOn");
            Assert.False (audio.UserMusicMute);
            var sound = Commands.Field<SequenceMessageEventActionToggle> (((MenuDialogStateController) Dialog).UiController, "SfxToggle");
            Assert.True (sound.IsToggleActive);
            Commands.Run ("Menu.SoundOff");
            Commands.Run ("MessageEventIds.MENU_EVENT_HELP");
            Assert.Null (Dialog);
            Commands.Run ("LevelTree.Menu");
            Assert.True (audio.UserSfxMute);
            Assert.False (sound.IsToggleActive);
            Commands.Run ("Menu.SoundOn");
            Assert.True (sound.IsToggleActive);
            Commands.Run ("MessageEventIds.MENU_EVENT_HELP");

            Commands.Run ("Scene.Menu");
            Commands.Run ("MessageId.BACK_BUTTON");
            Assert.True (audio.UserMusicMute);
            Commands.Run ("ExitAppDialog.Quit");
            Assert.Null (Dialog);
            Assert.False (audio.UserMusicMute);
            Assert.True (AppPlugin.IsInBackground);
        }

        /// <summary>
        /// A ready restore opens the restore dialog; each choice waits for its
        /// confirmation (no and back return to the choice); starting new keeps the current results
        /// and drops the offer.
        /// </summary>
        [Fact]
        public void RestoreDialogActsOnlyOnAConfirmedChoice ()
        {
            SceneSetup.Build ();
            Main.UserStateRestoreHelper.PendingRestore = new RestoreDialogStateData { LevelStats = new List<LevelStatsData> { new LevelStatsData (0, 0, 2, 900, 3, 1, null) } };
            Commands.Run ("frames 1");
            Assert.IsType<RestoreStateDialogStateController> (Dialog);

            Commands.Run ("Restore.RestoreState");
            Commands.Run ("Restore.No");
            Commands.Run ("Restore.Continue");
            Commands.Run ("Dialog.Back");
            Assert.IsType<RestoreStateDialogStateController> (Dialog);
            Assert.True (Main.UserStateRestoreHelper.IsRestoreReady);

            Commands.Run ("Restore.Continue");
            Commands.Run ("Restore.Yes");
            Assert.Null (Dialog);
            Assert.Equal (0, Main.LevelStatsManager.HighScore (0, 0, 2));
            Assert.False (Main.UserStateRestoreHelper.IsRestoreReady);
            Assert.IsType<MenuSceneStateController> (Scene);
        }
    }
}
