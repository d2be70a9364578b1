using System.Collections.Generic;

namespace Renrebex.ColorSwitch.GameLogic.Board.Events
{
	/// <summary>
	/// Board events in the order they play.
	/// </summary>
	public class BoardEvents : List<BoardEventData>
	{
	}
}
