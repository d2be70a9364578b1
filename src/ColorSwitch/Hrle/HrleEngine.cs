/*
 * Chooses difficulty settings for levels by matching the player to the nearest segment of a
 * downloaded configuration and, for some players, swapping in a random difficulty package. Init
 * loads the saved user segmentation model and the config through HrleWorker, then handles each
 * grid config load. On each load it reads the randomization probability, stores and saves a
 * changed IAP revenue in the model, and asks the worker to download a newer config, firing
 * HRLE_CONFIG_UPDATED when one arrives. Lookups then read Config and UserSegmentationModel, and a
 * BigQuery event reports the player's features.
 */
using System;
using SimpleJSON;
using Renrebex.Analytics.BigQuery;
using Renrebex.Common;
using Renrebex.ColorSwitch.GameLogic;
using Renrebex.ColorSwitch.Hrle.Data;
using Renrebex.Event;
using Renrebex.Grid;
using Renrebex.Json;
using Renrebex.Logic;
using Renrebex.Util;
using Renrebex.Util.Collection;
using UnityEngine;

namespace Renrebex.ColorSwitch.Hrle
{
    public sealed class HrleEngine
    {
        private const string Tag = "HrleEngine";

        /// <summary>
        /// Read from the grid on each load. A value above 0 marks the player as a random pool user,
        /// and the same value is the chance that a lookup gets a random difficulty package.
        /// </summary>
        private double LevelDifficultyChangeProbability;

        #region Init & Load

        public HrleSegmentationModel UserSegmentationModel { get; private set; }
        public HrleConfig Config { get; private set; }

        public EventBus EventBus { get; set; }
        public GridManager GridManager { get; set; }
        public HrleWorker HrleWorker { get; set; }
        public BigQueryTracker BqTracker { get; set; }

        /// <summary>
        /// EventBus, GridManager, HrleWorker and BqTracker must be set before this call. The model
        /// and config are loaded before any grid data is handled because OnGridLoad writes into
        /// UserSegmentationModel. Grid data that is already loaded is handled at once, and the
        /// listener covers later loads.
        /// </summary>
        public void Init()
        {
            UserSegmentationModel = HrleWorker.LoadUserSegmentationModel();
            Config = HrleWorker.LoadConfig();
            if (GridManager.Ready)
            {
                OnGridLoad(GridManager.JsonData);
            }
            EventBus.AddListener(EventId.Grid(GridManager.CONFIG_LOAD), eventData => { OnGridLoad((JSONNode) eventData); });

            LogConfig(Config);
        }

        private void OnGridLoad(JSONNode dataJ)
        {
            // Update user group config
            LevelDifficultyChangeProbability = dataJ["ext"]["cDP"].AsDouble;
            bool updatedModel = UpdateTotalIapRevenue(dataJ);
            if (updatedModel)
            {
                UpdateSegmentationModel(true);
            }

            // Download new fetched HrleConfig from LS, if exist
            JSONNode urlJ = dataJ["cIsCs"].EnsureJsonArray();
            // A download starts only when a list of URLs is present, and the current Config is
            // handed to the worker with it.
            if (urlJ != null)
            {
                UpdateConfig(urlJ);
            }
        }

        /// <summary>
        /// Returns true when the grid has a revenue value that differs from the model's, or the
        /// model has none yet, so the caller knows to save the model.
        /// </summary>
        private bool UpdateTotalIapRevenue(JSONNode dataJ)
        {
            JSONNode totalIapRevenueJ = dataJ["ext"]["sFs"]["tIR"];
            if (totalIapRevenueJ == null)
            {
                return false;
            }

            var totalIapRevenue = totalIapRevenueJ.AsDouble;
            // A stored model without a revenue value takes the grid's.
            if (UserSegmentationModel.TotalIapRevenue.HasValue && FloatingPointUtils.AreAlmostEqual(totalIapRevenue, UserSegmentationModel.TotalIapRevenue.Value))
            {
                return false;
            }

            UserSegmentationModel.TotalIapRevenue = totalIapRevenue;
            return true;
        }

        private void UpdateConfig(JSONNode urlJ)
        {
            Action<HrleConfig> updated = config =>
            {
                // A null result keeps the current config and fires no event.
                if (config == null)
                {
                    return;
                }

                Config = config;
                LogConfig(Config);

                EventBus.FireEvent(EventId.HRLE_CONFIG_UPDATED);
            };

            HrleWorker.DownloadConfig(urlJ, Config, updated);
        }

        private void LogConfig(HrleConfig config)
        {
            if (config == null)
            {
                return;
            }

        }

        #endregion

        #region Save

        private void UpdateSegmentationModel(bool writeChanges)
        {
            if (writeChanges)
            {
                HrleWorker.SaveUserSegmentationModel(UserSegmentationModel);
            }
        }

        #endregion

        #region BigQuery Event

        public void CreateUserFeaturesAnalyticsEvent(GameData game)
        {
            IBigQueryEventBuilder userFeaturesEvent = BqTracker.CreateBuilder("hrle", "user-features");
            // With a dummy builder, no event data is gathered or added.
            if (userFeaturesEvent is DummyBigQueryEventBuilder)
            {
                return;
            }

            if (game.LevelData.HrleLevel != null &&
                game.LevelData.HrleLevel.Segment != null)
            {
                userFeaturesEvent.SetP1(game.LevelData.HrleLevel.Segment.Id);
            }
            userFeaturesEvent.SetP3(IsRandomPoolUser ? 1 : 0);
            userFeaturesEvent.SetP4(game.DisplayLevel);


            // Average frame rate since startup: 3000 frames over 60 unscaled seconds gives 50.
            int fps = (int) (Time.frameCount / Time.unscaledTime);
            TimeSpan timeSinceInstall = DateTime.UtcNow - Main.Instance.AppSession.FirstStartTime.ToUniversalTime();
            double daysSinceInstall = timeSinceInstall.TotalDays;
            var customDataObject = new JSONClass();
            // A null revenue compares as false here, so the value is written only when it is
            // present and above 0.
            if (UserSegmentationModel.TotalIapRevenue > 0)
            {
                customDataObject["totalIapRevenue"].AsDouble = UserSegmentationModel.TotalIapRevenue.Value;
            }
            customDataObject["fps"].AsInt = fps;
            customDataObject["platform"] = AppPlugin.Platform;
            // Whole days, truncated: 2.9 days since install is sent as 2.
            customDataObject["daysSinceInstall"].AsInt = (int)daysSinceInstall;

            userFeaturesEvent.SetCustomData(customDataObject.ToString());
            userFeaturesEvent.Add();
        }

        #endregion

        #region Query

        public bool IsSegmentConfigAvailable
        {
            get { return Config.Segments != null; }
        }

        public bool IsLevelConfigAvailable
        {
            get { return Config.Levels != null; }
        }

        public HrleSaveMeType FindSaveMeType(string id)
        {
            return Config.SaveMeTypes.GetValue(id);
        }

        public HrleDifficultyPackage FindDifficultyPackage(string id)
        {
            return Config.DifficultyPackages.GetValue(id);
        }

        /// <summary>
        /// Returns the first entry in list order whose indices match and whose segment either
        /// matches segmentId or is null. An unsegmented entry listed first therefore wins over a
        /// segmented one for the same level.
        /// </summary>
        public HrleLevel FindLevel(string segmentId, int worldIndex, int stageIndex, int levelIndex)
        {
            if (!IsLevelConfigAvailable)
            {
                return null;
            }

            for (int i = 0; i < Config.Levels.Count; i++)
            {
                HrleLevel entry = Config.Levels[i];
                if (entry.WorldIndex != worldIndex)
                {
                    continue;
                }

                if (entry.StageIndex != stageIndex)
                {
                    continue;
                }

                if (entry.LevelIndex != levelIndex)
                {
                    continue;
                }

                if (entry.Segment != null && entry.Segment.Id != segmentId)
                {
                    continue;
                }

                return entry;
            }

            return null;
        }

        public HrleLevel FindLevel(int worldIndex, int stageIndex, int levelIndex)
        {
            // Without segment config, the id stays null, and then only entries without a segment
            // can match.
            string segmentId = null;
            if (IsSegmentConfigAvailable)
            {
                segmentId = ComputeClosestSegment().Id;
            }

            return FindLevel(segmentId, worldIndex, stageIndex, levelIndex);
        }

        /// <summary>
        /// When no level is configured, the result is either null or a randomized level that
        /// carries only the indices and a difficulty package.
        /// </summary>
        public HrleLevel FindLevelWithPossibleRandomizedDifficulty(int worldIndex, int stageIndex, int levelIndex)
        {
            HrleLevel level = FindLevel(worldIndex, stageIndex, levelIndex);
            if (level == null)
            {
                return CheckAndRandomizeLevelDifficulty(worldIndex, stageIndex, levelIndex);
            }

            return CheckAndRandomizeLevelDifficulty(level);
        }

        public bool IsRandomPoolUser
        {
            get { return LevelDifficultyChangeProbability > 0; }
        }

        /// <summary>
        /// Each read draws a new random number, so two reads can disagree.
        /// </summary>
        private bool ShouldRandomizeLevelDifficulty
        {
            get { return StaticRandom.NextDouble() < LevelDifficultyChangeProbability; }
        }

        public HrleLevel CheckAndRandomizeLevelDifficulty(int worldIndex, int stageIndex, int levelIndex)
        {
            if (!ShouldRandomizeLevelDifficulty)
            {
                return null;
            }

            return RandomizeLevelDifficulty(worldIndex, stageIndex, levelIndex);
        }

        public HrleLevel CheckAndRandomizeLevelDifficulty(HrleLevel level)
        {
            if (!ShouldRandomizeLevelDifficulty)
            {
                return level;
            }

            return RandomizeLevelDifficulty(level);
        }

        private HrleLevel RandomizeLevelDifficulty(int worldIndex, int stageIndex, int levelIndex)
        {
            HrleDifficultyPackage difficultyPackage = GetRandomDifficultyPackage();
            // Move count, star scores and segment are left null. Only the indices and the drawn
            // package are set, with the final flag true.
            return new HrleLevel(
                worldIndex,
                stageIndex,
                levelIndex,
                null, null, null, null,
                null,
                difficultyPackage,
                true
                );
        }

        private HrleLevel RandomizeLevelDifficulty(HrleLevel level)
        {
            HrleDifficultyPackage difficultyPackage = GetRandomDifficultyPackage();
            // When the drawn package is the same reference the level already has, the original
            // level is returned unchanged.
            if (level.DifficultyPackage == difficultyPackage)
            {
                return level;
            }

            return new HrleLevel(level.WorldIndex, level.StageIndex, level.LevelIndex,
                level.MoveCount, level.FirstStarScore, level.SecondStarScore, level.ThirdStarScore,
                level.Segment,
                difficultyPackage,
                true
            );
        }

        private HrleDifficultyPackage GetRandomDifficultyPackage()
        {
            // Walks the dictionary's enumeration order to the drawn position: with 3 packages and
            // randomIndex 2, the third package enumerated is returned.
            int randomIndex = StaticRandom.Next(Config.DifficultyPackages.Count);
            foreach (var kv in Config.DifficultyPackages)
            {
                if (randomIndex == 0)
                {
                    return kv.Value;
                }
                randomIndex--;
            }

            throw new Exception("Missing difficulty packages");
        }

        /// <summary>
        /// Only a strictly larger distance is skipped, so a later segment at an equal distance
        /// replaces an earlier one: distances 2, 1 and 1 pick the third segment. The result is null
        /// when there are no segments.
        /// </summary>
        private HrleSegment ComputeClosestSegment()
        {
            var minEuclidianDistance = double.MaxValue;
            HrleSegment closestSegment = null;
            foreach (var segment in Config.Segments.Values)
            {
                var euclidianDistance = CalcEuclidianDistance(segment.SegmentationModel, UserSegmentationModel);
                if (euclidianDistance > minEuclidianDistance)
                {
                    continue;
                }

                minEuclidianDistance = euclidianDistance;
                closestSegment = segment;
            }

            return closestSegment;
        }

        /// <summary>
        /// Only the features the segment defines are compared, and the user's matching value is
        /// read with Value, which throws if the user lacks it. Example: segment revenue 10 and
        /// feature1 3 against user revenue 7 and feature1 7 gives sqrt(9 + 16) = 5.
        /// </summary>
        private double CalcEuclidianDistance(HrleSegmentationModel segmentationModel, HrleSegmentationModel userSegmentationModel)
        {
            double euclidianDistance = 0;
            if (segmentationModel.TotalIapRevenue != null)
            {
                euclidianDistance += Math.Pow(segmentationModel.TotalIapRevenue.Value - userSegmentationModel.TotalIapRevenue.Value, 2);
            }
            if (segmentationModel.Feature1 != null)
            {
                euclidianDistance += Math.Pow(segmentationModel.Feature1.Value - userSegmentationModel.Feature1.Value, 2);
            }
            if (segmentationModel.Feature2 != null)
            {
                euclidianDistance += Math.Pow(segmentationModel.Feature2.Value - userSegmentationModel.Feature2.Value, 2);
            }

            return Math.Sqrt(euclidianDistance);
        }

        #endregion
    }
}
