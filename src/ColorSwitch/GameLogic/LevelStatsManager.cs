/*
 * Keeps each level's LevelStatsData in memory under a "w{world}_s{stage}_l{level}" string key and
 * mirrors the whole set into UserPrefs as one JSON array. Init must run first: it loads and
 * unmarshals the stored array, or starts with an empty dictionary. Each create, update or restore
 * re-marshals the full dictionary and writes it under the same preference key.
 */
using System.Collections.Generic;
using SimpleJSON;
using Renrebex.Util;
using Renrebex.Util.Collection;

namespace Renrebex.ColorSwitch.GameLogic
{
    public class LevelStatsManager
    {
        protected const string Tag = "LevelStatsManager";

        private const string PrefLevelStatsKey = "LevelStatsManager.Stats";

        /// <summary>
        /// Null until Init runs; every lookup and update goes through it.
        /// </summary>
        private Dictionary<string, LevelStatsData> LevelStatsDataDic;

        #region Marshalling Util

        /// <summary>
        /// An empty dictionary yields null rather than an empty array. Unmarshal turns null back
        /// into null, and Init then replaces it with an empty dictionary.
        /// </summary>
        public static JSONNode Marshal(Dictionary<string, LevelStatsData> levelStats)
        {
            if (levelStats.Count == 0)
            {
                return null;
            }

            var levelStatsJ = new JSONArray();

            foreach (var entry in levelStats)
            {
                levelStatsJ.Add(entry.Value.ToJson());
            }

            return levelStatsJ;
        }

        public static Dictionary<string, LevelStatsData> Unmarshal(JSONNode nodeJ)
        {
            if (nodeJ == null)
            {
                return null;
            }

            // A null AsArray result is treated the same as no stored data.
            var levelStatsJ = nodeJ.AsArray;
            if (levelStatsJ == null)
            {
                return null;
            }

            var levelStats = new Dictionary<string, LevelStatsData>(levelStatsJ.Count);
            for (int i = 0; i < levelStatsJ.Count; i++)
            {
                var entry = new LevelStatsData(levelStatsJ[i]);
                // Two stored entries with the same world, stage and level make Dictionary.Add
                // throw, so the whole load fails.
                levelStats.Add(Key(entry), entry);
            }

            return levelStats;
        }

        private static string Key(LevelStatsData levelStats)
        {
            return Key(levelStats.World, levelStats.Stage, levelStats.Level);
        }

        private static string Key(int world, int stage, int level)
        {
            // For world 1, stage 2 and level 3, the key is "w1_s2_l3".
            return $"w{world}_s{stage}_l{level}";
        }

        #endregion

        public void Init()
        {
            var levelStatsArrayJ = UserPrefs.GetJson(PrefLevelStatsKey, null);
            LevelStatsDataDic = Unmarshal(levelStatsArrayJ);

            if (LevelStatsDataDic == null)
            {
                LevelStatsDataDic = new Dictionary<string, LevelStatsData>();
            }
        }

        public void ClearPrefs()
        {
            UserPrefs.Remove(PrefLevelStatsKey);
        }

        public LevelStatsData GetLevelStatsData(GameData gameData)
        {
            return GetLevelStatsData(gameData.WorldIndex, gameData.StageIndex, gameData.LevelIndex);
        }

        public LevelStatsData GetLevelStatsData(int worldIndex, int stageIndex, int levelIndex)
        {
            var key = Key(worldIndex, stageIndex, levelIndex);
            var levelStats = LevelStatsDataDic.GetValue(key);

            if (levelStats == null)
            {
                return null;
            }

            return levelStats;
        }

        /// <summary>
        /// Starts the level at zero score, zero stars and zero fails, and takes the Hrle level from
        /// the level data. The new entry is stored and saved right away.
        /// </summary>
        public LevelStatsData CreateLevelStatsData(GameData gameData)
        {
            var levelStats = new LevelStatsData(
                gameData.WorldIndex,
                gameData.StageIndex,
                gameData.LevelIndex,
                0, // highScore
                0, // achievedStarCount
                0, // failCount
                gameData.LevelData.HrleLevel);

            UpdateLevelStatsData(gameData, levelStats);
            return levelStats;
        }

        /// <summary>
        /// Replaces any entry with the same key, then re-marshals every entry. With writeNow set to
        /// false, the preference value is set but SaveDelayed isn't requested.
        /// </summary>
        public void UpdateLevelStatsData(GameData gameData, LevelStatsData levelStatsData, bool writeNow = true)
        {
            var key = Key(gameData.WorldIndex, gameData.StageIndex, gameData.LevelIndex);
            LevelStatsDataDic[key] = levelStatsData;

            var levelStatsJ = Marshal(LevelStatsDataDic);
            UserPrefs.SetJson(PrefLevelStatsKey, levelStatsJ);

            if (writeNow)
            {
                UserPrefs.SaveDelayed();
            }
        }

        public int HighScore(int world, int stage, int level)
        {
            var key = Key(world, stage, level);
            var levelStats = LevelStatsDataDic.GetValue(key);

            // A level with no entry reports 0.
            return levelStats?.HighScore ?? 0;
        }

        #region Stats Export & Import

        public ICollection<LevelStatsData> LevelStats
        {
            // A live view of the dictionary's values; null before Init.
            get { return LevelStatsDataDic?.Values; }
        }

        /// <summary>
        /// Clears everything before adding, so levels absent from dataList lose their stats. A
        /// duplicate world, stage and level in dataList makes Add throw before the save.
        /// </summary>
        public void RestoreData(ICollection<LevelStatsData> dataList)
        {
            LevelStatsDataDic.Clear();
            foreach (LevelStatsData entry in dataList)
            {
                var key = Key(entry.World, entry.Stage, entry.Level);
                LevelStatsDataDic.Add(key, entry);
            }

            // Save
            var levelStatsArrayJ = Marshal(LevelStatsDataDic);
            UserPrefs.SetJson(PrefLevelStatsKey, levelStatsArrayJ);
            UserPrefs.SaveDelayed();
        }

        #endregion
    }
}
