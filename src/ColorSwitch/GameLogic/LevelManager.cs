using System;
using Renrebex.ColorSwitch.GameLogic.Board;
using Renrebex.Util;

namespace Renrebex.ColorSwitch.GameLogic
{
    /// <summary>
    /// Finds levels in the universe data, keeps the player's current level in user prefs and the
    /// A/B test variant whose level variants are played.
    /// </summary>
    public class LevelManager
    {
        private const string WorldKey = "LevelManager.World";
        private const string StageKey = "LevelManager.Stage";
        private const string LevelKey = "LevelManager.Level";
        private const string AbTestVariantKey = "LevelManager.AbTestVariant";

        /// <summary>
        /// Variant A plays the main levels; B and C play the universe's level variants 1 and 2.
        /// </summary>
        public enum TestVariant
        {
            A,
            B,
            C
        }

        public CSUniverseData Universe { get; set; }

        /// <summary>
        /// The player's test group, kept in user prefs.
        /// </summary>
        public TestVariant AbTestVariant
        {
            get { return (TestVariant)UserPrefs.GetInt(AbTestVariantKey, (int)TestVariant.A); }
        }

        /// <summary>
        /// The variant of the level being played; it can differ from the player's group.
        /// </summary>
        public TestVariant SelectedVariant { get; set; }

        public void Init()
        {
            SetDefaultTestVariant();
            Universe = LoadUniverse();
        }

        private static CSUniverseData LoadUniverse()
        {
            throw new NotImplementedException("issue 4");
        }

        public void SetDefaultTestVariant()
        {
            SelectedVariant = AbTestVariant;
        }

        public CSLevelData Level(int world, int stage, int level)
        {
            return Universe.Worlds[world].Stages[stage].GetLevel(level, (int)SelectedVariant);
        }

        /// <summary>
        /// The worlds cycle through the background textures.
        /// </summary>
        public BackgroundTextureType GetLevelBackground(int worldIndex)
        {
            int count = Enum.GetValues(typeof(BackgroundTextureType)).Length;
            return (BackgroundTextureType)(worldIndex % count);
        }

        /// <summary>
        /// The highest unlocked level.
        /// </summary>
        public GameData CurrentLevel
        {
            get
            {
                int world = UserPrefs.GetInt(WorldKey, 0);
                int stage = UserPrefs.GetInt(StageKey, 0);
                int level = UserPrefs.GetInt(LevelKey, 0);
                return new GameData(Level(world, stage, level), world, stage, level, GetDisplayLevel(world, stage, level), GetLevelBackground(world));
            }
        }

        /// <summary>
        /// The 1-based number shown for the highest unlocked level.
        /// </summary>
        public int GetDisplayCurrentLevel()
        {
            return GetDisplayLevel(UserPrefs.GetInt(WorldKey, 0), UserPrefs.GetInt(StageKey, 0), UserPrefs.GetInt(LevelKey, 0));
        }

        private int GetDisplayLevel(int world, int stage, int level)
        {
            int displayLevel = level + 1;
            for (int w = 0; w <= world; w++)
            {
                CSWorldData worldData = Universe.Worlds[w];
                int stageCount = w < world ? worldData.Stages.Count : stage;
                for (int s = 0; s < stageCount; s++)
                {
                    displayLevel += worldData.Stages[s].LevelCount;
                }
            }
            return displayLevel;
        }

        /// <summary>
        /// Debug: unlocks everything up to the first level of world 11.
        /// </summary>
        public void DebugWorld11()
        {
            SetCurrentLevel(10, 0, 0);
        }

        /// <summary>
        /// Debug: unlocks everything up to the first level of world 16.
        /// </summary>
        public void DebugWorld16()
        {
            SetCurrentLevel(15, 0, 0);
        }

        private void SetCurrentLevel(int world, int stage, int level)
        {
            UserPrefs.SetInt(WorldKey, world);
            UserPrefs.SetInt(StageKey, stage);
            UserPrefs.SetInt(LevelKey, level);
            UserPrefs.SaveDelayed();
        }
    }
}
