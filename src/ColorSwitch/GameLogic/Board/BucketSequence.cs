namespace Renrebex.ColorSwitch.GameLogic.Board
{
	/// <summary>
	/// Rule by which the bucket picks its next blocks.
	/// </summary>
	public enum BucketSequence
	{
		RandomMax3
	}
}
