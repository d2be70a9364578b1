/*
 * Reads and writes the difficulty engine's saved data in UserPrefs: one segmentation model per
 * player, and a config of save-me types, difficulty packages, segments and levels. LoadConfig uses
 * the config stored by the last successful DownloadConfig and falls back to the JSON text asset in
 * Resources. Both routes build the config through ConfigFromJson. ConfigFromJson fills the id
 * tables first, so each level entry can look up its segment and package by id through FindById.
 * Every SetJson here is followed by SaveDelayed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Renrebex.ColorSwitch.GameLogic;
using Renrebex.ColorSwitch.Hrle.Data;
using Renrebex.Common;
using Renrebex.Util;
using SimpleJSON;
using UnityEngine;

namespace Renrebex.ColorSwitch.Hrle
{
    /// <summary>
    /// Loads, downloads and saves the difficulty engine's data: the player's segmentation model
    /// and the difficulty config, both kept in user prefs.
    /// </summary>
    public class HrleWorker
    {
        /// <summary>
        /// Pref keys under which the model and the raw config JSON are stored; renaming either
        /// means saved data is no longer found.
        /// </summary>
        private const string SegmentationModelPrefKey = "HrleWorker.SegmentationModel";
        private const string ConfigPrefKey = "HrleWorker.Config";
        /// <summary>
        /// Resources path of the shipped config, given without a file extension as Resources.Load
        /// expects.
        /// </summary>
        private const string ShippedConfigPath = "HrleConfig";

        /// <summary>
        /// Top-level array names of the config JSON; each entry is read from its array by position.
        /// </summary>
        private const string SaveMeTypesKey = "saveMeTypes";
        private const string DifficultyPackagesKey = "difficultyPackages";
        private const string SegmentsKey = "segments";
        private const string LevelsKey = "levels";
        private const string IdKey = "id";
        /// <summary>
        /// Level entries use these short field names; a level names its segment under sg and its
        /// package under dp.
        /// </summary>
        private const string WorldKey = "w";
        private const string StageKey = "s";
        private const string LevelKey = "l";
        private const string MoveCountKey = "mc";
        private const string FirstStarScoreKey = "s1";
        private const string SecondStarScoreKey = "s2";
        private const string ThirdStarScoreKey = "s3";
        private const string SegmentIdKey = "sg";
        private const string DifficultyPackageIdKey = "dp";

        /// <summary>
        /// A player without a saved model has no revenue and features of 0.
        /// </summary>
        public HrleSegmentationModel LoadUserSegmentationModel()
        {
            // Passing null as the default makes a missing key come back as null, which is then
            // checked.
            JSONNode modelJ = UserPrefs.GetJson(SegmentationModelPrefKey, null);
            if (modelJ == null)
            {
                return new HrleSegmentationModel(0, 0, 0);
            }
            return LevelStatsMarshaller.SegmentationModelFromJson(modelJ);
        }

        public void SaveUserSegmentationModel(HrleSegmentationModel model)
        {
            UserPrefs.SetJson(SegmentationModelPrefKey, LevelStatsMarshaller.SegmentationModelToJson(model));
            // SetJson only updates the prefs; SaveDelayed asks for them to be written out.
            UserPrefs.SaveDelayed();
        }

        /// <summary>
        /// The config of the last download; before any, the one shipped with the game.
        /// </summary>
        public HrleConfig LoadConfig()
        {
            JSONNode configJ = UserPrefs.GetJson(ConfigPrefKey, null);
            if (configJ == null)
            {
                // The shipped asset is parsed again on every call until a download is stored, and
                // it is never written to prefs, so a later download still replaces it.
                configJ = JSONNode.Parse(Resources.Load<TextAsset>(ShippedConfigPath).text);
            }
            return ConfigFromJson(configJ);
        }

        /// <summary>
        /// Fetches the config the first url names (the file of that name that the config server
        /// serves), saves it and hands it to done; done gets null when it cannot be fetched.
        /// </summary>
        public void DownloadConfig(JSONNode urls, HrleConfig current, Action<HrleConfig> done)
        {
            JSONNode configJ;
            try
            {
                // Only the first url is used, and Path.GetFileName keeps just its last segment, so
                // "a/b/cfg.json" reads "cfg.json" from DataFolder.
                configJ = JSONNode.Parse(DataFolder.ReadText(Path.GetFileName(urls[0].Value)));
            }
            catch (IOException)
            {
                // Nothing is stored on failure, so LoadConfig keeps returning the previous config.
                done(null);
                return;
            }
            // The raw JSON is stored rather than the built config, so LoadConfig rebuilds it
            // through ConfigFromJson.
            UserPrefs.SetJson(ConfigPrefKey, configJ);
            UserPrefs.SaveDelayed();
            // done runs before this method returns, after the JSON has been stored.
            done(ConfigFromJson(configJ));
        }

        /// <summary>
        /// A table missing from the JSON is null in the config. Levels name their segment and
        /// difficulty package by id.
        /// </summary>
        private static HrleConfig ConfigFromJson(JSONNode configJ)
        {
            // The three id tables are built before levels because each level resolves its segment
            // and package from them.
            Dictionary<string, HrleSaveMeType> saveMeTypes = null;
            JSONArray saveMeTypesJ = configJ[SaveMeTypesKey].AsArray;
            if (saveMeTypesJ != null)
            {
                saveMeTypes = new Dictionary<string, HrleSaveMeType>();
                for (int i = 0; i < saveMeTypesJ.Count; i++)
                {
                    var saveMeType = new HrleSaveMeType(saveMeTypesJ[i][IdKey].Value);
                    // A repeated id replaces the earlier entry, so the last one in the array wins.
                    saveMeTypes[saveMeType.Id] = saveMeType;
                }
            }

            Dictionary<string, HrleDifficultyPackage> packages = null;
            JSONArray packagesJ = configJ[DifficultyPackagesKey].AsArray;
            if (packagesJ != null)
            {
                packages = new Dictionary<string, HrleDifficultyPackage>();
                for (int i = 0; i < packagesJ.Count; i++)
                {
                    HrleDifficultyPackage package = LevelStatsMarshaller.DifficultyPackageFromJson(packagesJ[i]);
                    packages[package.Id] = package;
                }
            }

            Dictionary<string, HrleSegment> segments = null;
            JSONArray segmentsJ = configJ[SegmentsKey].AsArray;
            if (segmentsJ != null)
            {
                segments = new Dictionary<string, HrleSegment>();
                for (int i = 0; i < segmentsJ.Count; i++)
                {
                    HrleSegment segment = LevelStatsMarshaller.SegmentFromJson(segmentsJ[i]);
                    segments[segment.Id] = segment;
                }
            }

            List<HrleLevel> levels = null;
            JSONArray levelsJ = configJ[LevelsKey].AsArray;
            if (levelsJ != null)
            {
                levels = new List<HrleLevel>();
                for (int i = 0; i < levelsJ.Count; i++)
                {
                    JSONNode levelJ = levelsJ[i];
                    // World, stage and level are read with AsInt; the move count and star scores
                    // go through IntFromJson.
                    levels.Add(new HrleLevel(levelJ[WorldKey].AsInt, levelJ[StageKey].AsInt, levelJ[LevelKey].AsInt,
                        LevelStatsMarshaller.IntFromJson(levelJ[MoveCountKey]),
                        LevelStatsMarshaller.IntFromJson(levelJ[FirstStarScoreKey]),
                        LevelStatsMarshaller.IntFromJson(levelJ[SecondStarScoreKey]),
                        LevelStatsMarshaller.IntFromJson(levelJ[ThirdStarScoreKey]),
                        FindById(segments, levelJ[SegmentIdKey]),
                        FindById(packages, levelJ[DifficultyPackageIdKey])));
                }
            }

            // Any table may be null here when its array was not read.
            return new HrleConfig(saveMeTypes, packages, segments, levels);
        }

        /// <summary>
        /// Returns null when the id node is null, the table is null, or the id is not in the table;
        /// the class constraint makes null a valid result.
        /// </summary>
        private static T FindById<T>(Dictionary<string, T> table, JSONNode idJ) where T : class
        {
            if (idJ == null || table == null)
            {
                return null;
            }
            T entry;
            // TryGetValue leaves entry at its default, null, when the id is missing, so the return
            // value is not checked.
            table.TryGetValue(idJ.Value, out entry);
            return entry;
        }
    }
}
