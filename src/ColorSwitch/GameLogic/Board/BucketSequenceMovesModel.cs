using System;

namespace Renrebex.ColorSwitch.GameLogic.Board
{
	/// <summary>
	/// A bucket rule for a number of moves.
	/// </summary>
	[Serializable]
	public class BucketSequenceMovesModel
	{
		public int MovesLeft;
		public BucketSequence BucketSequence;

		public BucketSequenceMovesModel(int movesLeft, BucketSequence bucketSequence)
		{
			MovesLeft = movesLeft;
			BucketSequence = bucketSequence;
		}

		public override string ToString()
		{
			return string.Format("{0}x{1}", MovesLeft, BucketSequence);
		}
	}
}
