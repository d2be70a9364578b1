/*
 * Checks that a level result recorded through one LevelStatsManager is read back by a second,
 * freshly initialised manager, keyed by the same three indices given to GameData.
 */
using Renrebex.ColorSwitch.GameLogic;
using Renrebex.Util;
using UnityEngine;
using Xunit;
using Assert = Xunit.Assert;

namespace Renrebex.ColorSwitch.Tests
{
    public class LevelStatsTests
    {
        [Fact]
        public void RecordedResultIsReadBackByANewManager ()
        {
            // Clears saved preferences first so results from earlier tests cannot satisfy the
            // reads below.
            UserPrefs.Clear ();
            var gameData = new GameData (ScriptableObject.CreateInstance<CSLevelData> (), 1, 0, 4, 5, BackgroundTextureType.A);

            var manager = new LevelStatsManager ();
            manager.Init ();
            LevelStatsData stats = manager.CreateLevelStatsData (gameData);
            Assert.True (stats.ChangeLevelSuccess (1200, 2, true));
            manager.UpdateLevelStatsData (gameData, stats);

            var reloaded = new LevelStatsManager ();
            reloaded.Init ();
            // The indices 1, 0, 4 match those passed to GameData above.
            LevelStatsData read = reloaded.GetLevelStatsData (1, 0, 4);
            Assert.Equal (1200, read.HighScore);
            Assert.Equal (2, read.AchievedStarCount);
            Assert.Equal (1200, reloaded.HighScore (1, 0, 4));
            // Only index 4 was recorded, so index 5 yields null.
            Assert.Null (reloaded.GetLevelStatsData (1, 0, 5));
        }
    }
}
