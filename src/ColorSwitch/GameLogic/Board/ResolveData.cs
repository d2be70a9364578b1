using System.Collections.Generic;

namespace Renrebex.ColorSwitch.GameLogic.Board
{
	/// <summary>
	/// Data of one resolve step of the board: the size of each burst in the order of its combo
	/// step.
	/// </summary>
	public class ResolveData
	{
		public readonly List<int> BurstSizes = new List<int>();
	}
}
