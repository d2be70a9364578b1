namespace Renrebex.ColorSwitch.GameLogic.Board
{
	/// <summary>
	/// Data of one resolve step of the board; used to calculate the move path of line and area
	/// blocks.
	/// </summary>
	public class ResolveData
	{
	}
}
