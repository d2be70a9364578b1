/*
 * Serializable pairing of a starting move with the ordered bucket rules that follow it, with a
 * readable form for logs.
 */
using System;
using System.Collections.Generic;

namespace Renrebex.ColorSwitch.GameLogic.Board
{
	/// <summary>
	/// The bucket rules that apply from move StartMove on.
	/// </summary>
	[Serializable]
	public class BucketSequenceModel
	{
		public int StartMove;
		public List<BucketSequenceMovesModel> BucketSequenceMovesModels;

		public BucketSequenceModel(int startMove, List<BucketSequenceMovesModel> bucketSequenceMovesModels)
		{
			StartMove = startMove;
			BucketSequenceMovesModels = bucketSequenceMovesModels;
		}

		public override string ToString()
		{
			// Each entry prints through its own ToString, so two entries give, e.g.,
			// Moves=3xRandomMax3,2xRandomMax3.
			return string.Format("[BucketSequenceModel: StartMove={0}, Moves={1}]", StartMove, string.Join(",", BucketSequenceMovesModels));
		}
	}
}
