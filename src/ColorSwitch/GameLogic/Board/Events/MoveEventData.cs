/*
 * Base for board events that carry one block from a source cell to a destination cell; the event
 * kind and duration are handed to BoardEventData.
 */
using Renrebex.ColorSwitch.GameLogic.Block.Data;

namespace Renrebex.ColorSwitch.GameLogic.Board.Events
{
	/// <summary>
	/// Board event moving a block from Source to Destination.
	/// </summary>
	public class MoveEventData : BoardEventData
	{
		public MoveEventData(BoardEventType type, GameBlockData blockData, PositionIndex source, PositionIndex destination, float duration)
			: base(type, duration)
		{
			BlockData = blockData;
			Source = source;
			Destination = destination;
		}

		public GameBlockData BlockData { get; private set; }

		public PositionIndex Source { get; private set; }

		public PositionIndex Destination { get; private set; }
	}
}
