using System;

namespace Renrebex.ColorSwitch.GameLogic.Data
{
	/// <summary>
	/// Layout settings of the square board.
	/// </summary>
	[Serializable]
	public class SquareBoardConfigs
	{
	}
}
