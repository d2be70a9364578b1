using System.Linq;
using Renrebex.Analytics.BigQuery;
using Renrebex.ColorSwitch.GameLogic;
using Renrebex.ColorSwitch.GameLogic.Board;
using Renrebex.ColorSwitch.Host;
using Renrebex.ColorSwitch.Hrle;
using Renrebex.ColorSwitch.Hrle.Data;
using Renrebex.ColorSwitch.User;
using Renrebex.Event;
using Renrebex.Grid;
using Renrebex.Logic;
using Renrebex.Util;
using SimpleJSON;
using Xunit;
using Assert = Xunit.Assert;

namespace Renrebex.ColorSwitch.Tests
{
    public class DifficultyTests
    {
        static Main Main => Manager<Main>.Instance;

        static void GridLoad (string json)
        {
            Main.EventBus.FireEvent (EventId.Grid (GridManager.CONFIG_LOAD), JSONNode.Parse (json));
        }

        static CSLevelData OpenLevel (int displayLevel)
        {
            GameplayTests.Unlock (displayLevel);
            Commands.Run ("Menu.Play");
            Commands.Run ("LevelTree.PlayLevel " + displayLevel);
            return GameManager.Instance.LevelData;
        }

        /// <summary>
        /// The grid names the server's config at start; a level opened from the tree
        /// plays with that config's moves, star scores and trash reactivity for the player's
        /// segment, and starting it sends the user-features event.
        /// </summary>
        [Fact]
        public void LevelStartedFromTheTreePlaysTheDifficultyTheServerConfigGives ()
        {
            SceneSetup.Build ();

            CSLevelData level = OpenLevel (2);

            Assert.Equal ("starter", level.HrleLevel.Segment.Id);
            Assert.Equal (12, level.Moves);
            Assert.Equal (new[] { 400, 700, 1000 }, level.ScoreGoalsStar);
            Assert.Equal (3, level.TrashReactivityContainer.Restrictive);
            Assert.Equal (80, level.PowerBarPoints);

            Commands.Run ("Game.Play");
            BigQueryEvent userFeatures = Main.BqTracker.Events.Single (e => e.Name == "user-features");
            Assert.Equal ("hrle", userFeatures.Category);
            Assert.Equal ("starter", userFeatures.P1);
            Assert.Equal (0, userFeatures.P3);
            Assert.Equal (2, userFeatures.P4);
        }

        /// <summary>
        /// Revenue from the grid moves the player to the closest segment and is kept for the next
        /// start; an unchanged revenue writes nothing.
        /// </summary>
        [Fact]
        public void RevenueFromTheGridPicksTheClosestSegmentAndIsSaved ()
        {
            SceneSetup.Build ();
            HrleEngine engine = Main.HrleEngine;

            GridLoad ("{\"ext\": {\"sFs\": {\"tIR\": 0}}}");
            Assert.Null (UserPrefs.GetJson ("HrleWorker.SegmentationModel", null));
            Assert.Equal ("starter", engine.FindLevel (0, 0, 1).Segment.Id);

            GridLoad ("{\"ext\": {\"sFs\": {\"tIR\": 6}}}");
            HrleLevel level = engine.FindLevel (0, 0, 1);
            Assert.Equal ("payer", level.Segment.Id);
            Assert.Equal (8, level.MoveCount);
            Assert.Equal (6, new HrleWorker ().LoadUserSegmentationModel ().TotalIapRevenue);
            // A level with no segment of its own serves every segment.
            Assert.Equal (14, engine.FindLevel (0, 0, 2).MoveCount);

            // A saved model without revenue takes the grid's.
            UserPrefs.SetJson ("HrleWorker.SegmentationModel", new JSONClass ());
            UserPrefs.SaveDelayed ();
            SceneSetup.Build ();
            GridLoad ("{\"ext\": {\"sFs\": {\"tIR\": 6}}}");
            Assert.Equal ("payer", Main.HrleEngine.FindLevel (0, 0, 1).Segment.Id);
        }

        /// <summary>
        /// With a change probability of 1 a level without a configured entry gets a random
        /// package, marked as randomised; with 0 it gets none.
        /// </summary>
        [Fact]
        public void ChangeProbabilityFromTheGridRandomisesTheDifficultyPackage ()
        {
            SceneSetup.Build ();
            HrleEngine engine = Main.HrleEngine;

            Assert.Null (engine.FindLevelWithPossibleRandomizedDifficulty (0, 0, 0));

            GridLoad ("{\"ext\": {\"cDP\": 1}}");
            HrleLevel randomized = engine.FindLevelWithPossibleRandomizedDifficulty (0, 0, 0);
            Assert.True (randomized.IsDifficultyPackageRandomized);
            Assert.Contains (randomized.DifficultyPackage, engine.Config.DifficultyPackages.Values);
            Assert.Null (randomized.MoveCount);
            Assert.True (engine.IsRandomPoolUser);
            // A configured level keeps its moves and scores whatever package it gets.
            Assert.Equal (12, engine.FindLevelWithPossibleRandomizedDifficulty (0, 0, 1).MoveCount);
        }

        /// <summary>
        /// A config the server cannot give keeps the current one and announces no update; one it
        /// has replaces it, is announced and kept for the next start in place of the shipped one.
        /// </summary>
        [Fact]
        public void ConfigDownloadReplacesTheConfigOnlyWhenItArrives ()
        {
            SceneSetup.Build ();
            HrleEngine engine = Main.HrleEngine;
            int updates = 0;
            Main.EventBus.AddListener (EventId.HRLE_CONFIG_UPDATED, data => updates++);
            HrleConfig config = engine.Config;

            GridLoad ("{\"cIsCs\": \"https://config.invalid/missing.json\"}");
            Assert.Same (config, engine.Config);
            Assert.Equal (0, updates);

            UserPrefs.Remove ("HrleWorker.Config");
            Assert.Null (new HrleWorker ().LoadConfig ().Segments);
            GridLoad ("{\"cIsCs\": [\"https://config.invalid/hrle-config.json\"]}");
            Assert.NotSame (config, engine.Config);
            Assert.Equal (1, updates);
            Assert.Equal (2, new HrleWorker ().LoadConfig ().Segments.Count);
        }

        /// <summary>
        /// A level's stats keep the difficulty level it was played under through user
        /// prefs, and a saved level record reads back what it wrote.
        /// </summary>
        [Fact]
        public void LevelStatsKeepTheirDifficultyLevel ()
        {
            SceneSetup.Build ();
            OpenLevel (2);

            var reloaded = new LevelStatsManager ();
            reloaded.Init ();
            HrleLevel hrleLevel = reloaded.GetLevelStatsData (0, 0, 1).HrleLevel;
            Assert.Equal (12, hrleLevel.MoveCount);
            Assert.Equal (1000, hrleLevel.ThirdStarScore);
            Assert.Equal ("starter", hrleLevel.Segment.Id);
            Assert.Equal (0, hrleLevel.Segment.SegmentationModel.TotalIapRevenue);
            Assert.Equal (3, hrleLevel.DifficultyPackage.TrashReactivity.Restrictive);
            Assert.False (hrleLevel.IsDifficultyPackageRandomized);

            var saved = new PersistentLevelData (12, 3, 14, 4500, 3, 2);
            var read = new PersistentLevelData (JSONNode.Parse (saved.ToJson ().ToString ()));
            Assert.Equal (saved.ToString (), read.ToString ());
        }
    }
}
