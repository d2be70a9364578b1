using System;
using Renrebex.ColorSwitch.GameLogic.Data;
using Renrebex.Logic;
using Renrebex.Util;
using SimpleJSON;
using UnityEngine;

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

        /// <summary>
        /// Reads the universe from Resources/Levels.json: worlds of stages of levels, each stage with
        /// its test variants. A level's board is given row by row from the top: '.' empty, '*' a
        /// rainbow block, '#' a button, otherwise the first letter of a colour (K for pink).
        /// </summary>
        private static CSUniverseData LoadUniverse()
        {
            JSONNode universeJ = JSONNode.Parse(Resources.Load<TextAsset>("Levels").text);
            CSUniverseData universe = ScriptableObject.CreateInstance<CSUniverseData>();
            universe.LevelVariants = universeJ["levelVariants"].AsInt;
            universe.ScoreConfigs = new ScoreConfigs();
            universe.LogicConfigs = new LogicConfigs();
            universe.PowerBarPointsConfigs = new PowerBarPointsConfigs();
            // The blocks' fall acceleration in rows per second squared, set before the top speeds
            // are cached from it.
            universe.BlockTimingConfigs = new BlockTimingConfigs(universeJ["gravity"].AsFloat);
            JSONArray worldsJ = universeJ["worlds"].AsArray;
            for (int w = 0; w < worldsJ.Count; w++)
            {
                CSWorldData world = ScriptableObject.CreateInstance<CSWorldData>();
                JSONArray stagesJ = worldsJ[w]["stages"].AsArray;
                for (int s = 0; s < stagesJ.Count; s++)
                {
                    CSStageData stage = ScriptableObject.CreateInstance<CSStageData>();
                    stage.Parent = world;
                    JSONArray levelsJ = stagesJ[s]["levels"].AsArray;
                    for (int l = 0; l < levelsJ.Count; l++)
                    {
                        stage.AddLevel(LoadLevel(levelsJ[l]));
                    }
                    JSONArray variantsJ = stagesJ[s]["variants"].AsArray;
                    for (int v = 0; variantsJ != null && v < variantsJ.Count; v++)
                    {
                        for (int l = 0; l < variantsJ[v].Count; l++)
                        {
                            stage.SetLevel(LoadLevel(variantsJ[v][l]), l, v + 1);
                        }
                    }
                    world.Stages.Add(stage);
                }
                universe.Worlds.Add(world);
            }
            return universe;
        }

        private static CSLevelData LoadLevel(JSONNode levelJ)
        {
            const string colorLetters = ".RYGBPOK";
            CSLevelData level = ScriptableObject.CreateInstance<CSLevelData>();
            level.BlockData = new BlockDataContainer();
            // Columns first: the rows' minimum and the dumper line read them. They are set again
            // once the rows are there, since below 3 they were raised while no rows were set.
            level.Columns = levelJ["cols"].AsInt;
            level.Rows = levelJ["rows"].AsInt;
            level.Columns = levelJ["cols"].AsInt;
            level.Colors = levelJ["colors"].AsInt;
            level.Moves = levelJ["moves"].AsInt;
            level.LimitTrash = true;
            JSONNode goalsJ = levelJ["goals"];
            level.Goal1 = (GoalType)Enum.Parse(typeof(GoalType), goalsJ[0].Value);
            level.Goal2 = goalsJ.Count > 1 ? (GoalType)Enum.Parse(typeof(GoalType), goalsJ[1].Value) : GoalType.None;
            JSONNode starsJ = levelJ["stars"];
            level.ScoreGoalsStar = new[] { starsJ[0].AsInt, starsJ[1].AsInt, starsJ[2].AsInt };
            level.ClearBlocksGoal = levelJ["clear"].AsInt;
            JSONNode boardJ = levelJ["board"];
            for (int row = 0; row < boardJ.Count; row++)
            {
                string line = boardJ[row].Value;
                for (int column = 0; column < line.Length; column++)
                {
                    PositionIndex index = new PositionIndex(row, column);
                    char cell = line[column];
                    if (cell == '#')
                    {
                        level.BlockData.Blocks.Add(new EditorBlockData(BlockType.Button, index, 0, 0, ColorType.None));
                    }
                    else if (cell != '.')
                    {
                        ColorType color = cell == '*' ? ColorType.Rainbow : (ColorType)colorLetters.IndexOf(cell);
                        level.BlockData.Blocks.Add(new EditorBlockData(BlockType.Color, index, 0, 0, color));
                    }
                }
            }
            return level;
        }

        public void SetDefaultTestVariant()
        {
            SelectedVariant = AbTestVariant;
        }

        /// <summary>
        /// The level carries the difficulty level that the difficulty engine gives it.
        /// </summary>
        public CSLevelData Level(int world, int stage, int level)
        {
            CSLevelData levelData = Universe.Worlds[world].Stages[stage].GetLevel(level, (int)SelectedVariant);
            levelData.HrleLevel = Manager<Main>.Instance.HrleEngine.FindLevelWithPossibleRandomizedDifficulty(world, stage, level);
            return levelData;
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
        /// Called for a won level: when it is the highest unlocked level, unlocks the next one (the
        /// next level of its stage, else the first of the next stage, else of the next world) and
        /// tells which boundaries that crossed. Past the last level nothing changes.
        /// </summary>
        public CompleteLevelInfo CompleteLevel(GameData gameData)
        {
            CompleteLevelInfo info = new CompleteLevelInfo();
            if (gameData.CustomLevel || gameData.DisplayLevel != GetDisplayCurrentLevel())
            {
                return info;
            }
            int world = gameData.WorldIndex;
            int stage = gameData.StageIndex;
            int level = gameData.LevelIndex + 1;
            if (level >= Universe.Worlds[world].Stages[stage].LevelCount)
            {
                level = 0;
                stage++;
                info.StageUp = true;
                if (stage >= Universe.Worlds[world].Stages.Count)
                {
                    stage = 0;
                    world++;
                    info.WorldUp = true;
                    if (world >= Universe.Worlds.Count)
                    {
                        return new CompleteLevelInfo();
                    }
                }
            }
            info.LevelUp = true;
            SetCurrentLevel(world, stage, level);
            return info;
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
