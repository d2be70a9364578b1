/*
 * Describes a move event of type Shift. The block data, source, destination and duration all go to
 * MoveEventData; this class only adds a ToString that lists them.
 */
using Renrebex.ColorSwitch.GameLogic.Block;
using Renrebex.ColorSwitch.GameLogic.Block.Data;
using Renrebex.ColorSwitch.GameLogic.Board.Interface;
using Renrebex.ColorSwitch.GameLogic.Board.Type;

namespace Renrebex.ColorSwitch.GameLogic.Board.Events
{
	public class ShiftEventData : MoveEventData
	{
		public ShiftEventData(GameBlockData blockData, PositionIndex source,
			PositionIndex destination, float duration) : 
				base(BoardEventType.Shift, blockData, source, destination, duration)
		{
		}

		public override string ToString()
		{
			return string.Format("[ShiftEventData: Source={0}, Destination={1}, Duration={2} BlockData={3}]", Source, Destination, Duration, BlockData);
		}

	}
}
