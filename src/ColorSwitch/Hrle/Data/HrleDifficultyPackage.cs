/*
 * Immutable holder for one difficulty package: its id, power bar points, bucket sequences and
 * trash reactivity. LevelStatsMarshaller builds one when level stats are read back. The
 * constructor keeps the list reference it is given, so later changes to that list show through
 * BucketSequenceModels.
 */
using System.Collections.Generic;
using Renrebex.ColorSwitch.GameLogic.Board;

namespace Renrebex.ColorSwitch.Hrle.Data
{
	/// <summary>
	/// Server difficulty settings for a level; a null value keeps the level's own setting.
	/// </summary>
	public class HrleDifficultyPackage
	{
		public HrleDifficultyPackage(string id, int? powerBarPoints, List<BucketSequenceModel> bucketSequenceModels, TrashReactivityContainer trashReactivity)
		{
			Id = id;
			PowerBarPoints = powerBarPoints;
			BucketSequenceModels = bucketSequenceModels;
			TrashReactivity = trashReactivity;
		}

		public string Id { get; private set; }
		public int? PowerBarPoints { get; private set; }
		public List<BucketSequenceModel> BucketSequenceModels { get; private set; }
		public TrashReactivityContainer TrashReactivity { get; private set; }

		public override string ToString()
		{
			return string.Format("[HrleDifficultyPackage: Id={0}, PowerBarPoints={1}, TrashReactivity={2}]", Id, PowerBarPoints, TrashReactivity);
		}
	}
}
