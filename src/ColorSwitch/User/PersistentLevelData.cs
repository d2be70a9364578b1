/*
 * Stores one level's saved progress: its world, stage and level position, high score, stars and
 * fail count. It is built either from plain values or from a JSON node. `ToJson` writes the same
 * short keys the JSON constructor reads, with the three indices packed into the single "l" entry
 * through `PersistentUserData`.
 */
using SimpleJSON;

namespace Renrebex.ColorSwitch.User
{
	public class PersistentLevelData
	{
		/// <summary>
		/// The JSON constructor and `ToJson` spell these keys as literals rather than using the
		/// constants. Renaming a key therefore means changing the constant and both methods.
		/// </summary>
		private const string JsonHighScore = "hS";

		private const string JsonAchievedStarCount = "sA";

		private const string JsonFailCount = "nRs";

		public PersistentLevelData(int worldIndex, int stageIndex, int levelIndex, int highScore, int achievedStarCount, int failCount)
		{
			WorldIndex = worldIndex;
			StageIndex = stageIndex;
			LevelIndex = levelIndex;
			HighScore = highScore;
			AchievedStarCount = achievedStarCount;
			FailCount = failCount;
		}

		public PersistentLevelData(JSONNode j)
		{
			string value = j["l"].Value;
			int worldIndex;
			int stageIndex;
			int levelIndex;
			// Unpacks the "l" string into the three indices, the inverse of `EncodeLevel` in
			// `ToJson`.
			PersistentUserData.DecodeLevel(value, out worldIndex, out stageIndex, out levelIndex);
			WorldIndex = worldIndex;
			StageIndex = stageIndex;
			LevelIndex = levelIndex;
			HighScore = j["hS"].AsInt;
			AchievedStarCount = j["sA"].AsInt;
			FailCount = j["nRs"].AsInt;
		}

		public int WorldIndex { get; private set; }

		public int StageIndex { get; private set; }

		public int LevelIndex { get; private set; }

		public int HighScore { get; private set; }

		public int AchievedStarCount { get; private set; }

		public int FailCount { get; private set; }

		public JSONClass ToJson()
		{
			JSONClass levelJ = new JSONClass();
			// Level position is saved as one encoded string, not as three numbers, so it must be
			// read back with `DecodeLevel`.
			levelJ["l"] = PersistentUserData.EncodeLevel(WorldIndex, StageIndex, LevelIndex);
			levelJ["hS"].AsInt = HighScore;
			levelJ["sA"].AsInt = AchievedStarCount;
			levelJ["nRs"].AsInt = FailCount;
			return levelJ;
		}

		public override string ToString()
		{
			return string.Format("[PersistentLevelData: WorldIndex={0}, StageIndex={1}, LevelIndex={2}, HighScore={3}, AchievedStarCount={4}, FailCount={5}]", WorldIndex, StageIndex, LevelIndex, HighScore, AchievedStarCount, FailCount);
		}
	}
}
