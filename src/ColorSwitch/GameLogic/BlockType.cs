namespace Renrebex.ColorSwitch.GameLogic
{
	/// <summary>
	/// Kind of a block on the board or in the bucket; the two line kinds share the LineBurstBlock
	/// pool.
	/// </summary>
	public enum BlockType
	{
		Color,
		Star,
		LineHorizontal,
		LineVertical,
		LineBurstBlock,
		Rock,
		Button,
		Board,
		TrashDumper,
		Undertile,
		Shifter,
		Constructor
	}
}
