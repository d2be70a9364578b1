/*
 * Holds a player's saved results for one level, identified by world, stage and level, and converts
 * them to and from a compact JSON object whose short keys are the constants below.
 * ChangeLevelSuccess applies the outcome of one play and tells the caller whether anything
 * changed, so the caller knows when to persist.
 */
using SimpleJSON;
using Renrebex.ColorSwitch.Hrle.Data;

namespace Renrebex.ColorSwitch.GameLogic
{
    public class LevelStatsData
    {

        public LevelStatsData(int world, int stage, int level, int highScore, int achievedStarCount, int failCount, HrleLevel hrleLevel)
        {
            World = world;
            Stage = stage;
            Level = level;
            HighScore = highScore;
            AchievedStarCount = achievedStarCount;
            FailCount = failCount;
            HrleLevel = hrleLevel;
        }

        #region JSON Marshalling

        /// <summary>
        /// These keys are the stored format; renaming one makes previously saved stats read back
        /// under a missing key.
        /// </summary>
        private const string WorldKey = "w";
        private const string StageKey = "s";
        private const string LevelKey = "l";

        private const string HighScoreKey = "hs";
        private const string AchievedStarCountKey = "as";

        private const string FailCountKey = "fc";

        private const string HrleLevelKey = "hl";

        public LevelStatsData(JSONNode statsJ)
        {
            World = statsJ[WorldKey].AsInt;
            Stage = statsJ[StageKey].AsInt;
            Level = statsJ[LevelKey].AsInt;

            HighScore = statsJ[HighScoreKey].AsInt;
            AchievedStarCount = statsJ[AchievedStarCountKey].AsInt;
            FailCount = statsJ[FailCountKey].AsInt;
            // World, Stage and Level are assigned first because the marshaller receives them
            // alongside the stored Hrle node.
            HrleLevel = LevelStatsMarshaller.HrleLevelFromJson(statsJ[HrleLevelKey], World, Stage, Level);
        }

        public JSONNode ToJson()
        {
            var statsJ = new JSONClass();
            statsJ[WorldKey].AsInt = World;
            statsJ[StageKey].AsInt = Stage;
            statsJ[LevelKey].AsInt = Level;

            statsJ[HighScoreKey].AsInt = HighScore;
            statsJ[AchievedStarCountKey].AsInt = AchievedStarCount;
            statsJ[FailCountKey].AsInt = FailCount;
            statsJ[HrleLevelKey] = LevelStatsMarshaller.HrleLevelToJson(HrleLevel);

            return statsJ;
        }

        #endregion

        public int World { get; private set; }

        public int Stage { get; private set; }

        public int Level { get; private set; }

        public int HighScore { get; private set; }

        public int AchievedStarCount { get; private set; }

        public int FailCount { get; private set; }

        /// <summary>
        /// Unlike the other properties, any caller can replace this one after construction.
        /// </summary>
        public HrleLevel HrleLevel { get; set; }

        /// <summary>
        /// A failed play only increments FailCount and always reports a change. A success keeps the
        /// larger high score and star count and resets FailCount. For example, with 500 points, 2
        /// stars and 3 fails, a success with 400 points and 3 stars keeps 500, sets 3 stars and 0
        /// fails, and returns true. A success that beats nothing when FailCount is already 0
        /// returns false.
        /// </summary>
        public bool ChangeLevelSuccess(int highScore, int achievedStarCount, bool succeeded)
        {
            if (!succeeded)
            {
                FailCount++;
                return true;
            }

            bool update = false;

            if (highScore > HighScore)
            {
                HighScore = highScore;
                update = true;
            }

            if (achievedStarCount > AchievedStarCount)
            {
                AchievedStarCount = achievedStarCount;
                update = true;
            }

            if (FailCount != 0)
            {
                FailCount = 0;
                update = true;
            }

            return update;
        }

        public override string ToString()
        {
            return string.Format("[LevelStatsData: World={0}, Stage={1}, Level={2}, HighScore={3}, AchievedStarCount={4}, FailCount={5}, HrleLevel={6}]",
                World, Stage, Level, HighScore, AchievedStarCount, FailCount, HrleLevel);
        }
    }
}
