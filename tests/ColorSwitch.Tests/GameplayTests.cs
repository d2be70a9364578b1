using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Renrebex.ColorSwitch.GameLogic;
using Renrebex.ColorSwitch.GameLogic.Block.Data;
using Renrebex.ColorSwitch.GameLogic.Board;
using Renrebex.ColorSwitch.GameLogic.Board.Events;
using Renrebex.ColorSwitch.GameLogic.Data;
using Renrebex.ColorSwitch.Host;
using Renrebex.ColorSwitch.States.Scene;
using Renrebex.Logic;
using Renrebex.Util;
using Xunit;
using Assert = Xunit.Assert;

namespace Renrebex.ColorSwitch.Tests
{
    public class GameplayTests
    {
        static Main Main => Manager<Main>.Instance;
        static GameManager Game => GameManager.Instance;
        static CSBoardLogic Board => (CSBoardLogic) Game.BoardLogic;
        internal static SceneStateBehaviour Scene => Manager<SceneStateManager>.Instance.GetActiveStateBehaviour ((int) SceneStateManager.StateStackValues.SCENE);

        /// <summary>
        /// Builds the scene and starts the level of that display number from the level tree.
        /// Level 1: a 4x3 board with rainbows in the bottom corners, Star1 at 300. Level 2: column
        /// 0 full. Level 3: a 5x4 board, a button above the left rainbow.
        /// </summary>
        internal static void Play (int displayLevel)
        {
            SceneSetup.Build ();
            Unlock (displayLevel);
            Commands.Run ("Menu.Play");
            Commands.Run ("LevelTree.PlayLevel " + displayLevel);
            Commands.Run ("Game.Play");
            Assert.IsType<GamePlaySceneStateController> (Scene);
        }

        /// <summary>
        /// Completes the levels before that display level, as wins do, so its button is unlocked.
        /// </summary>
        internal static void Unlock (int displayLevel)
        {
            LevelManager levels = Main.LevelManager;
            while (levels.GetDisplayCurrentLevel () < displayLevel) {
                levels.CompleteLevel (levels.CurrentLevel);
            }
        }

        /// <summary>
        /// Touches the column and runs frames until the board's animations have played.
        /// </summary>
        static void Touch (int column)
        {
            Commands.Run ("touch " + column);
            for (int i = 0; i < 100 && Game.PlaceAnimationInProgress; i++) {
                Commands.Run ("frames 10");
            }
        }

        static void RunUntil<T> ()
        {
            for (int i = 0; i < 100 && !(Scene is T); i++) {
                Commands.Run ("frames 10");
            }
            Assert.IsType<T> (Scene);
        }

        /// <summary>
        /// A touch places the bucket's block, but not under an open dialog; a power-up
        /// removes the touched block and is spent, a match bursts and fills the power bar, and the
        /// next move ends the level in a win.
        /// </summary>
        [Fact]
        public void TouchesPlaceBlocksPowerUpsActAndAMatchWins ()
        {
            Play (1);
            Commands.Run ("MessageId.BACK_BUTTON");
            Touch (0);
            Assert.Null (Board.GetBlock (2, 0));
            Commands.Run ("ExitAppDialog.Continue");
            Touch (0);
            Assert.NotNull (Board.GetBlock (2, 0));
            Assert.Equal (9, Game.ScoreManager.MovesLeft);
            Assert.Equal (0, Game.ScoreManager.Score);

            Main.BoosterManager.RewardedBoostersWithId ((int) PowerUpType.BlockRemover, 1, BoosterManager.BoosterType.PowerUp);
            Commands.Run ("Game.PowerUp 0");
            Assert.Equal (PowerUpType.BlockRemover, Game.PowerUpManager.GetActivatedPowerUp ());
            Touch (0);
            Assert.Null (Board.GetBlock (2, 0));
            Assert.Equal (0, Main.BoosterManager.GetBoosterAmount ((int) PowerUpType.BlockRemover, BoosterManager.BoosterType.PowerUp));
            Assert.Equal (9, Game.ScoreManager.MovesLeft);

            Game.BoardLogic.GoalManager.IgnoreGameOver = true;
            Touch (1);
            Assert.Null (Board.GetBlock (3, 1));
            Assert.True (Game.ScoreManager.Score >= 300);
            Assert.True (Game.PowerUpManager.PowerBarProgress > 0);
            Assert.Equal (GoalStatus.Achieved, Game.BoardLogic.GoalManager.IsGoalAchived (GoalType.Star1));

            Game.BoardLogic.GoalManager.IgnoreGameOver = false;
            Touch (0);
            Assert.IsNotType<GamePlaySceneStateController> (Scene);
        }

        /// <summary>
        /// A won level plays its end, resolves the moves left (back skips ahead), shows
        /// post-game and continues to the level tree with the next level unlocked and the star
        /// rewards paid.
        /// </summary>
        [Fact]
        public void WonLevelResolvesMovesLeftAndContinuesFromPostGame ()
        {
            Play (1);
            Touch (1);
            RunUntil<ResolvingSceneStateController> ();

            Commands.Run ("MessageId.BACK_BUTTON");
            Assert.IsType<PostGameSceneStateController> (Scene);
            Assert.Equal (0, Game.ScoreManager.MovesLeft);
            Assert.Equal (300 + 9 * 100, Game.ScoreManager.Score);
            Assert.Equal (5 + 10 + 15, CSCurrencyManager.GetBalance ("gc"));

            Commands.Run ("MessageId.CONTINUE_BUTTON");
            Assert.IsType<LevelTreeSceneStateController> (Scene);
            Assert.Equal (2, Main.LevelManager.GetDisplayCurrentLevel ());
        }

        /// <summary>
        /// The host starts from what was saved: after a restart the next level stays unlocked, and
        /// the level stats, coins, lives and boosters stay as they were.
        /// </summary>
        [Fact]
        public void ARestartKeepsTheSavedProgress ()
        {
            Play (1);
            Touch (1);
            RunUntil<PostGameSceneStateController> ();
            Main.MainGameLogic.UseLife ();
            Main.BoosterManager.RewardedBoostersWithId (0, 2, BoosterManager.BoosterType.Booster);

            SceneSetup.Build ();
            Assert.Equal (2, Main.LevelManager.GetDisplayCurrentLevel ());
            Assert.Equal (1200, Main.LevelStatsManager.GetLevelStatsData (0, 0, 0).HighScore);
            Assert.Equal (5 + 10 + 15, CSCurrencyManager.GetBalance ("gc"));
            Assert.Equal (4, Main.MainGameLogic.Lives);
            Assert.Equal (2, Main.BoosterManager.GetBoosterAmount (0, BoosterManager.BoosterType.Booster));
        }

        /// <summary>
        /// A lost level shows game lost and costs a life; quit through the exit dialog
        /// returns to the level tree at no further cost; retry plays it again, and back returns to
        /// the level tree.
        /// </summary>
        [Fact]
        public void LostLevelCostsALifeRetriesAndGoesBack ()
        {
            Play (2);
            Touch (0);
            Assert.IsType<GameLostSceneStateController> (Scene);
            Assert.Equal (4, Main.MainGameLogic.Lives);
            Commands.Run ("MessageId.BACK_BUTTON");
            Commands.Run ("ExitAppDialog.Quit");
            Assert.IsType<LevelTreeSceneStateController> (Scene);
            Assert.Equal (4, Main.MainGameLogic.Lives);

            Commands.Run ("LevelTree.PlayLevel 2");
            Commands.Run ("Game.Play");
            Touch (0);
            Commands.Run ("GameLost.Restart");
            Assert.IsType<PreGameSceneStateController> (Scene);
            Commands.Run ("Game.Play");
            Touch (0);
            Assert.IsType<GameLostSceneStateController> (Scene);
            Assert.Equal (2, Main.MainGameLogic.Lives);

            Commands.Run ("LevelTree.Previous");
            Assert.IsType<LevelTreeSceneStateController> (Scene);
            Assert.Equal (2, Main.LevelManager.GetDisplayCurrentLevel ());
        }

        /// <summary>
        /// A win records the best score and stars, a loss the failure, and both are read
        /// back from user prefs by a new level stats manager.
        /// </summary>
        [Fact]
        public void WinsAndLossesAreKeptInTheLevelStats ()
        {
            Play (1);
            Touch (1);
            RunUntil<PostGameSceneStateController> ();
            Commands.Run ("MessageId.CONTINUE_BUTTON");
            Commands.Run ("LevelTree.PlayLevel 2");
            Commands.Run ("Game.Play");
            Touch (0);
            Assert.IsType<GameLostSceneStateController> (Scene);

            var stats = new LevelStatsManager ();
            stats.Init ();
            LevelStatsData won = stats.GetLevelStatsData (0, 0, 0);
            Assert.Equal (1200, won.HighScore);
            Assert.Equal (3, won.AchievedStarCount);
            Assert.Equal (1, stats.GetLevelStatsData (0, 0, 1).FailCount);
        }

        /// <summary>
        /// A player of test group B plays the stage's level variant where it has one and
        /// the main level elsewhere.
        /// </summary>
        [Fact]
        public void TestGroupPlaysTheLevelVariants ()
        {
            SceneSetup.Build ();
            UserPrefs.SetInt ("LevelManager.AbTestVariant", (int) LevelManager.TestVariant.B);
            Unlock (4);
            Commands.Run ("Menu.Play");
            Commands.Run ("LevelTree.PlayLevel 1");
            Assert.Equal (12, Game.ScoreManager.MovesLeft);
            Assert.Equal (500, Game.LevelData.ScoreGoalsStar[1]);

            Commands.Run ("Message.BACK_PRESS");
            Commands.Run ("LevelTree.PlayLevel 4");
            Assert.Equal (GoalType.CollectAll, Game.LevelData.Goal1);
            Assert.Equal (10, Game.ScoreManager.MovesLeft);

            // A removed variant level leaves its slot to the main level; later ones keep theirs.
            CSStageData stage = Main.LevelManager.Universe.Worlds[0].Stages[0];
            var later = (CSLevelData) stage.Levels[2].Clone ();
            stage.SetLevel (later, 2, 1);
            Assert.True (stage.RemoveLevel (stage.GetLevel (0, 1), 1));
            Assert.Same (stage.Levels[0], stage.GetLevel (0, 1));
            Assert.Same (later, stage.GetLevel (2, 1));
        }

        /// <summary>
        /// A touch raises the board events in order: the placed block moves in from the
        /// bucket, then the match's blocks burst with their scores and the timing configs'
        /// durations.
        /// </summary>
        [Fact]
        public void TouchRaisesThePlaceAndBurstEvents ()
        {
            Play (1);
            var raised = new List<BoardEventData> ();
            Game.Board.OnBoardEvents += raised.AddRange;
            Touch (1);

            var place = Assert.IsType<ShiftEventData> (raised[0]);
            Assert.Equal (4, place.Source.Row);
            Assert.True (place.Destination.Equals (3, 1));
            Assert.Equal (Main.LevelManager.Universe.BlockTimingConfigs.PlaceDuration, place.Duration);
            List<BurstEventData> bursts = raised.OfType<BurstEventData> ().ToList ();
            Assert.Equal (3, bursts.Count);
            Assert.All (bursts, burst => Assert.Equal (100, burst.Score));
            Assert.True (bursts[0].Index.Equals (3, 1));
            Assert.All (bursts, burst => Assert.True (burst.IsBurstType (BurstType.Burst)));
        }

        /// <summary>
        /// Fewer than MinConnectNum connected blocks stay; a rainbow matches any colour, but a group
        /// holds one colour: a rainbow among rainbows bursts only them; the blocks above a burst
        /// fall, no faster than the top speed from the loaded gravity, and a button reaching the
        /// bottom row is collected.
        /// </summary>
        [Fact]
        public void MatchThresholdRainbowFallAndButtons ()
        {
            Play (1);
            Touch (0);
            Assert.NotNull (Board.GetBlock (3, 0));
            Assert.NotNull (Board.GetBlock (2, 0));

            Play (3);
            Touch (1);
            Assert.Null (Board.GetBlock (3, 0));
            Assert.Null (Board.GetBlock (4, 0));
            Assert.Equal (0, Game.BoardLogic.GoalManager.ButtonsToCollect);
            Assert.True (Game.ScoreManager.Score >= 300 + 500);

            Play (1);
            Game.BoardLogic.GoalManager.IgnoreGameOver = true;
            var blocks = Commands.Field<GameBlockData[,]> (Board, "Blocks");
            blocks[2, 0] = new GameBlockData (BlockType.Color, new PositionIndex (2, 0), 0, 0, ColorType.Yellow);
            blocks[2, 2] = new GameBlockData (BlockType.Color, new PositionIndex (2, 2), 0, 0, ColorType.Red);
            Board.ApplyBooster (GameBoosterType.RainbowBlock);
            Touch (1);
            Assert.Equal (300, Game.ScoreManager.Score);
            Assert.Equal (ColorType.Yellow, Board.GetBlock (3, 0).ColorType);
            Assert.Equal (ColorType.Red, Board.GetBlock (3, 2).ColorType);
            BlockTimingConfigs timing = Main.LevelManager.Universe.BlockTimingConfigs;
            Assert.Equal (100f, timing.Gravity);
            Assert.True (timing.DistanceAtTimeWithTopSpeed (1f) <= 1f / timing.MoveOneBlockDuration);
            // Timings given as values move blocks as the same defaults do.
            Assert.Equal (new BlockTimingConfigs ().MoveDuration (4), new BlockTimingConfigs (0.25f, 0.25f, 0.1f, 0.3f, 0f, 0.0666f, 0.0666f, 0.52f).MoveDuration (4));
        }

        /// <summary>
        /// A touch in a full column ends the game at once; the last move without the goals ends
        /// it out of moves. Both are losses.
        /// </summary>
        [Fact]
        public void FullColumnAndLastMoveEndTheGameAsLosses ()
        {
            Play (2);
            Touch (0);
            Assert.True (Game.BoardLogic.GoalManager.CantPlaceBlock);
            Assert.Equal (0, Game.ScoreManager.MovesMade);
            Assert.IsType<GameLostSceneStateController> (Scene);

            Play (1);
            Game.ScoreManager.DebugAddMoves (1 - Game.ScoreManager.MovesLeft);
            Touch (0);
            Assert.False (Game.ScoreManager.CanMakeMove);
            Assert.IsType<GameLostSceneStateController> (Scene);
        }

        /// <summary>
        /// Completing the highest unlocked level unlocks the next: within the stage, then the next
        /// stage, then the next world; a replayed level unlocks nothing. World 16 exists.
        /// </summary>
        [Fact]
        public void CompletingTheCurrentLevelUnlocksTheNext ()
        {
            SceneSetup.Build ();
            LevelManager levels = Main.LevelManager;
            GameData first = levels.CurrentLevel;
            Assert.True (levels.CompleteLevel (first).LevelUp);
            Assert.False (levels.CompleteLevel (first).LevelUp);
            Assert.False (levels.CompleteLevel (levels.CurrentLevel).StageUp);
            CompleteLevelInfo stageUp = levels.CompleteLevel (levels.CurrentLevel);
            Assert.True (stageUp.LevelUp && stageUp.StageUp && !stageUp.WorldUp);
            Assert.True (levels.CompleteLevel (levels.CurrentLevel).WorldUp);
            Assert.Equal (1, levels.CurrentLevel.WorldIndex);
            Assert.Equal (5, levels.GetDisplayCurrentLevel ());

            levels.DebugWorld16 ();
            Assert.Equal (15, levels.CurrentLevel.WorldIndex);
            Assert.NotNull (levels.CurrentLevel.LevelData);
        }

        /// <summary>
        /// Levels read from an own data folder keep the shape their data gives when a side is below
        /// three, and so do their clones; a 12-row level gets its bottom line of Board blocks
        /// across its columns.
        /// </summary>
        [Fact]
        public void LevelsWithASideBelowThreeLoadWithTheirShape ()
        {
            var repo = new DirectoryInfo (AppContext.BaseDirectory);
            while (!Directory.Exists (Path.Combine (repo.FullName, "data"))) {
                repo = repo.Parent;
            }
            string source = Path.Combine (repo.FullName, "data");
            string data = Directory.CreateTempSubdirectory ("colorswitch-test-data").FullName;
            foreach (string file in Directory.GetFiles (source, "*", SearchOption.AllDirectories)) {
                string copy = Path.Combine (data, Path.GetRelativePath (source, file));
                Directory.CreateDirectory (Path.GetDirectoryName (copy));
                File.Copy (file, copy);
            }
            File.WriteAllText (Path.Combine (data, "Resources", "Levels.json"), "{\"levelVariants\":1,\"gravity\":100,\"worlds\":[{\"stages\":[{\"levels\":["
                + "{\"rows\":2,\"cols\":5,\"colors\":3,\"moves\":9,\"goals\":[\"Star1\"],\"stars\":[1,2,3],\"board\":[]},"
                + "{\"rows\":4,\"cols\":2,\"colors\":3,\"moves\":9,\"goals\":[\"Star1\"],\"stars\":[1,2,3],\"board\":[]},"
                + "{\"rows\":12,\"cols\":2,\"colors\":3,\"moves\":9,\"goals\":[\"Star1\"],\"stars\":[1,2,3],\"board\":[]}]}]}]}");
            Environment.SetEnvironmentVariable ("COLORSWITCH_DATA", data);
            try {
                SceneSetup.Build ();
            } finally {
                Environment.SetEnvironmentVariable ("COLORSWITCH_DATA", null);
                Directory.Delete (data, true);
            }
            LevelManager levels = Main.LevelManager;
            Assert.Equal (new[] { (2, 5), (4, 2), (12, 2) }, new[] { 0, 1, 2 }.Select (l => (levels.Level (0, 0, l).Rows, levels.Level (0, 0, l).Columns)));
            Assert.Equal (new[] { (2, 5), (4, 2), (12, 2) }, new[] { 0, 1, 2 }.Select (l => (CSLevelData) levels.Level (0, 0, l).Clone ()).Select (clone => (clone.Rows, clone.Columns)));
            Assert.Equal (new[] { 0, 1 }, levels.Level (0, 0, 2).BlockData.Blocks.Where (b => b.BlockType == BlockType.Board && b.Index.Row == 11).Select (b => b.Index.Column));
        }
    }
}
