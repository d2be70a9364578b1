/*
 * Converts an HrleLevel and the objects nested in it (its segment with its segmentation model, and
 * its difficulty package with trash reactivity and bucket sequences) to and from SimpleJSON nodes
 * under short keys. Each ToJson method has a matching FromJson method that reads the same keys, so
 * the two sides must change together. Nullable numbers go through IntToJson/DoubleToJson, which
 * skip null values, and come back through IntFromJson/DoubleFromJson, which turn an absent key
 * back into null. The class keeps no state. Reading needs the world, stage and level indices from
 * the caller, because they are not part of the JSON.
 */
using System;
using System.Collections.Generic;
using Renrebex.ColorSwitch.GameLogic.Board;
using Renrebex.ColorSwitch.Hrle.Data;
using SimpleJSON;

namespace Renrebex.ColorSwitch.GameLogic
{
    /// <summary>
    /// JSON form of the difficulty data kept with the level stats. A level carries its segment and
    /// difficulty package whole, so it reads back without the difficulty config. Absent values
    /// are left out and read back as null.
    /// </summary>
    public static class LevelStatsMarshaller
    {
        /// <summary>
        /// These keys are the stored format. Renaming one makes stats saved earlier read back
        /// without that value, because the old key is then never looked up.
        /// </summary>
        private const string MoveCountKey = "mc";
        private const string FirstStarScoreKey = "s1";
        private const string SecondStarScoreKey = "s2";
        private const string ThirdStarScoreKey = "s3";
        private const string SegmentKey = "sg";
        private const string DifficultyPackageKey = "dp";
        private const string RandomizedKey = "rd";

        /// <summary>
        /// Keys inside the nested segment, model and package objects. IdKey serves both the segment
        /// and the package, since each is a separate JSON object.
        /// </summary>
        private const string IdKey = "id";
        private const string SegmentationModelKey = "sm";
        private const string TotalIapRevenueKey = "tIR";
        private const string Feature1Key = "f1";
        private const string Feature2Key = "f2";
        private const string PowerBarPointsKey = "pbp";
        private const string TrashReactivityKey = "tr";
        private const string RestrictiveKey = "rs";
        private const string RandomKey = "ra";
        private const string EpicKey = "e";
        private const string SuperEpicKey = "se";
        private const string BucketSequencesKey = "bs";
        private const string StartMoveKey = "st";
        private const string MovesKey = "mv";
        private const string MovesLeftKey = "ml";
        private const string BucketSequenceKey = "b";

        /// <summary>
        /// Returns null for a missing, null or empty node.
        /// </summary>
        public static HrleLevel HrleLevelFromJson(JSONNode levelJ, int world, int stage, int level)
        {
            // Checking Count as well as null means an entry stored as an empty object gives no
            // level, rather than a level whose values are all null.
            if (levelJ == null || levelJ.Count == 0)
            {
                return null;
            }
            // For example, {"mc":20,"rd":false} reads back as MoveCount 20, all three star scores
            // null, no segment, no package and Randomized false. That matches what HrleLevelToJson
            // writes for such a level.
            return new HrleLevel(world, stage, level,
                IntFromJson(levelJ[MoveCountKey]),
                IntFromJson(levelJ[FirstStarScoreKey]),
                IntFromJson(levelJ[SecondStarScoreKey]),
                IntFromJson(levelJ[ThirdStarScoreKey]),
                SegmentFromJson(levelJ[SegmentKey]),
                DifficultyPackageFromJson(levelJ[DifficultyPackageKey]),
                levelJ[RandomizedKey].AsBool);
        }

        /// <summary>
        /// The indices are not written: the level stats keep them.
        /// </summary>
        public static JSONNode HrleLevelToJson(HrleLevel level)
        {
            if (level == null)
            {
                return null;
            }
            var levelJ = new JSONClass();
            IntToJson(levelJ, MoveCountKey, level.MoveCount);
            IntToJson(levelJ, FirstStarScoreKey, level.FirstStarScore);
            IntToJson(levelJ, SecondStarScoreKey, level.SecondStarScore);
            IntToJson(levelJ, ThirdStarScoreKey, level.ThirdStarScore);
            if (level.Segment != null)
            {
                levelJ[SegmentKey] = SegmentToJson(level.Segment);
            }
            if (level.DifficultyPackage != null)
            {
                levelJ[DifficultyPackageKey] = DifficultyPackageToJson(level.DifficultyPackage);
            }
            // This flag is always written, unlike the nullable ints. A stored level therefore
            // always has at least the rd key.
            levelJ[RandomizedKey].AsBool = level.IsDifficultyPackageRandomized;
            return levelJ;
        }

        internal static HrleSegment SegmentFromJson(JSONNode segmentJ)
        {
            if (segmentJ == null)
            {
                return null;
            }
            // The id is read as a string through Value, and the model comes from the object nested
            // under sm.
            return new HrleSegment(segmentJ[IdKey].Value, SegmentationModelFromJson(segmentJ[SegmentationModelKey]));
        }

        private static JSONNode SegmentToJson(HrleSegment segment)
        {
            var segmentJ = new JSONClass();
            segmentJ[IdKey] = segment.Id;
            segmentJ[SegmentationModelKey] = SegmentationModelToJson(segment.SegmentationModel);
            return segmentJ;
        }

        internal static HrleSegmentationModel SegmentationModelFromJson(JSONNode modelJ)
        {
            return new HrleSegmentationModel(DoubleFromJson(modelJ[TotalIapRevenueKey]), DoubleFromJson(modelJ[Feature1Key]), DoubleFromJson(modelJ[Feature2Key]));
        }

        internal static JSONNode SegmentationModelToJson(HrleSegmentationModel model)
        {
            var modelJ = new JSONClass();
            DoubleToJson(modelJ, TotalIapRevenueKey, model.TotalIapRevenue);
            DoubleToJson(modelJ, Feature1Key, model.Feature1);
            DoubleToJson(modelJ, Feature2Key, model.Feature2);
            return modelJ;
        }

        /// <summary>
        /// A package without trash reactivity or bucket sequences has null there.
        /// </summary>
        internal static HrleDifficultyPackage DifficultyPackageFromJson(JSONNode packageJ)
        {
            if (packageJ == null)
            {
                return null;
            }
            TrashReactivityContainer trashReactivity = null;
            JSONNode trashJ = packageJ[TrashReactivityKey];
            // The trash object is read whole. Each of its four counts uses AsInt, so a count
            // missing inside a present object becomes 0 rather than null.
            if (trashJ != null)
            {
                trashReactivity = new TrashReactivityContainer(trashJ[RestrictiveKey].AsInt, trashJ[RandomKey].AsInt, trashJ[EpicKey].AsInt, trashJ[SuperEpicKey].AsInt);
            }
            List<BucketSequenceModel> bucketSequenceModels = null;
            // AsArray gives null when the key is absent or holds no array. In that case
            // BucketSequenceModels stays null rather than becoming an empty list, while an empty
            // stored array gives an empty list.
            JSONArray sequencesJ = packageJ[BucketSequencesKey].AsArray;
            if (sequencesJ != null)
            {
                bucketSequenceModels = new List<BucketSequenceModel>();
                for (int i = 0; i < sequencesJ.Count; i++)
                {
                    var movesModels = new List<BucketSequenceMovesModel>();
                    // Each sequence is stored as {"st": start move, "mv": [ {"ml": moves left,
                    // "b": enum name}, ... ]}, the shape that DifficultyPackageToJson writes.
                    JSONNode movesJ = sequencesJ[i][MovesKey];
                    for (int j = 0; j < movesJ.Count; j++)
                    {
                        // The enum is stored by member name, so renaming a BucketSequence member
                        // makes Enum.Parse throw for stats saved under the old name.
                        var bucketSequence = (BucketSequence)Enum.Parse(typeof(BucketSequence), movesJ[j][BucketSequenceKey].Value);
                        movesModels.Add(new BucketSequenceMovesModel(movesJ[j][MovesLeftKey].AsInt, bucketSequence));
                    }
                    bucketSequenceModels.Add(new BucketSequenceModel(sequencesJ[i][StartMoveKey].AsInt, movesModels));
                }
            }
            return new HrleDifficultyPackage(packageJ[IdKey].Value, IntFromJson(packageJ[PowerBarPointsKey]), bucketSequenceModels, trashReactivity);
        }

        private static JSONNode DifficultyPackageToJson(HrleDifficultyPackage package)
        {
            var packageJ = new JSONClass();
            packageJ[IdKey] = package.Id;
            IntToJson(packageJ, PowerBarPointsKey, package.PowerBarPoints);
            if (package.TrashReactivity != null)
            {
                // Through SimpleJSON's lazy node, the first assignment below creates the trash
                // object and attaches it under tr. This is why no JSONClass is built here.
                JSONNode trashJ = packageJ[TrashReactivityKey];
                trashJ[RestrictiveKey].AsInt = package.TrashReactivity.Restrictive;
                trashJ[RandomKey].AsInt = package.TrashReactivity.Random;
                trashJ[EpicKey].AsInt = package.TrashReactivity.Epic;
                trashJ[SuperEpicKey].AsInt = package.TrashReactivity.SuperEpic;
            }
            if (package.BucketSequenceModels != null)
            {
                var sequencesJ = new JSONArray();
                foreach (BucketSequenceModel sequence in package.BucketSequenceModels)
                {
                    var sequenceJ = new JSONClass();
                    sequenceJ[StartMoveKey].AsInt = sequence.StartMove;
                    var movesJ = new JSONArray();
                    foreach (BucketSequenceMovesModel moves in sequence.BucketSequenceMovesModels)
                    {
                        var movesModelJ = new JSONClass();
                        movesModelJ[MovesLeftKey].AsInt = moves.MovesLeft;
                        // The name written here is read back by Enum.Parse in
                        // DifficultyPackageFromJson.
                        movesModelJ[BucketSequenceKey] = moves.BucketSequence.ToString();
                        movesJ.Add(movesModelJ);
                    }
                    sequenceJ[MovesKey] = movesJ;
                    sequencesJ.Add(sequenceJ);
                }
                packageJ[BucketSequencesKey] = sequencesJ;
            }
            return packageJ;
        }

        internal static int? IntFromJson(JSONNode valueJ)
        {
            // Gives null only when the node is absent. A stored 0 reads back as 0, which keeps
            // "not set" apart from zero.
            return valueJ == null ? (int?)null : valueJ.AsInt;
        }

        private static void IntToJson(JSONNode parentJ, string key, int? value)
        {
            // A null value leaves the key out entirely, and IntFromJson turns that absence back
            // into null.
            if (value.HasValue)
            {
                parentJ[key].AsInt = value.Value;
            }
        }

        private static double? DoubleFromJson(JSONNode valueJ)
        {
            return valueJ == null ? (double?)null : valueJ.AsDouble;
        }

        private static void DoubleToJson(JSONNode parentJ, string key, double? value)
        {
            if (value.HasValue)
            {
                parentJ[key].AsDouble = value.Value;
            }
        }
    }
}
