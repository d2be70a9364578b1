using Renrebex.ColorSwitch.GameLogic.Block.Data;

namespace Renrebex.ColorSwitch.GameLogic.Board
{
	/// <summary>
	/// What the bucket holds: the block that is placed by the next touch.
	/// </summary>
	public class BucketData
	{
		public BucketData(GameBlockData primaryBlockData)
		{
			PrimaryBlockData = primaryBlockData;
		}

		public GameBlockData PrimaryBlockData { get; private set; }
	}
}
