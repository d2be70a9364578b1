/*
 * Describes one level by its world, stage and level index, plus an optional move count, three star
 * score thresholds, a segment and a difficulty package. The constructor checks each argument
 * through Assert and then stores it. Every property has a private setter, so values are fixed once
 * constructed. ToString prints the segment and package by their Id, or null when absent.
 */
using Renrebex.ColorSwitch.GameLogic;
using Renrebex.Util;

namespace Renrebex.ColorSwitch.Hrle.Data {
	public class HrleLevel {
		/// <summary>
		/// randomizedDifficultyPackage defaults to false and is stored without any check.
		/// </summary>
		public HrleLevel(int worldIndex, int stageIndex, int levelIndex, int? moveCount, int? firstStarScore, int? secondStarScore, int? thirdStarScore, HrleSegment segment, HrleDifficultyPackage difficultyPackage, bool randomizedDifficultyPackage = false) {
			Assert.IsTrue(worldIndex >= 0, "worldIndex must be >= 0");
			Assert.IsTrue(stageIndex >= 0, "stageIndex must be >= 0");
			Assert.IsTrue(levelIndex >= 0, "levelIndex must be >= 0");

			// The move count is optional; when given it must lie in 1..CSLevelData.MaxMoves, so 0
			// or a negative value fails the check.
			if (moveCount != null) {
				Assert.IsTrue(moveCount != null && moveCount > 0 && moveCount <= CSLevelData.MaxMoves, "moveCount must be > 0 and <= {0}", CSLevelData.MaxMoves);
			}

			// Star scores are all or nothing: if any one is set, all three must be, and they must
			// rise strictly. For example, 100, 200, 300 passes, while 100, 100, 300 fails the
			// second-star check.
			if (firstStarScore != null || secondStarScore != null || thirdStarScore != null) {
				Assert.NotNull(firstStarScore, "firstStarScore must not be null");
				Assert.NotNull(secondStarScore, "secondStarScor must not be null");
				Assert.NotNull(thirdStarScore, "thirdStarScore must not be null");

				Assert.IsTrue(firstStarScore != null && firstStarScore > 0, "firstStarScore must be > 0");
				Assert.IsTrue(secondStarScore != null && firstStarScore != null && secondStarScore > firstStarScore, "secondStarScore must be > firstStarScore");
				Assert.IsTrue(thirdStarScore != null && secondStarScore != null && thirdStarScore > secondStarScore, "thirdStarScore must be > secondStarScore");
			}

			// A level with no data at all is rejected. Only firstStarScore is tested for the star
			// thresholds, because the block above ties the other two to it.
			Assert.IsTrue(moveCount != null || firstStarScore != null || segment != null || difficultyPackage != null, "At least one data must be set");

			WorldIndex = worldIndex;
			StageIndex = stageIndex;
			LevelIndex = levelIndex;
			MoveCount = moveCount;
			FirstStarScore = firstStarScore;
			SecondStarScore = secondStarScore;
			ThirdStarScore = thirdStarScore;
			Segment = segment;
			DifficultyPackage = difficultyPackage;
			IsDifficultyPackageRandomized = randomizedDifficultyPackage;
		}

		public int WorldIndex { get; private set; }
		public int StageIndex { get; private set; }
		public int LevelIndex { get; private set; }
		public int? MoveCount { get; private set; }
		public int? FirstStarScore { get; private set; }
		public int? SecondStarScore { get; private set; }
		public int? ThirdStarScore { get; private set; }
		public HrleSegment Segment { get; private set; }
		public HrleDifficultyPackage DifficultyPackage { get; private set; }
		public bool IsDifficultyPackageRandomized { get; private set; }

		public override string ToString() {
			return string.Format(
				"[HrleLevel: WorldIndex={0}, StageIndex={1}, LevelIndex={2}, MoveCount={3}, " +
				"FirstStarScore={4}, SecondStarScore={5}, ThirdStarScore={6}, Segment={7}, DifficultyPackage={8}, IsDifficultyPackageRandomized={9}]",
				WorldIndex,
				StageIndex,
				LevelIndex,
				MoveCount,
				FirstStarScore,
				SecondStarScore,
				ThirdStarScore,
				Segment == null ? null : Segment.Id,
				DifficultyPackage == null ? null : DifficultyPackage.Id,
				IsDifficultyPackageRandomized
			);
		}
	}
}
