/*
 * Carries a bomb board event: the position it belongs to and the positions that explode. The base
 * event gets type Bomb and the duration.
 */
using System.Collections.Generic;
using Renrebex.ColorSwitch.GameLogic.Board.Interface;
using Renrebex.ColorSwitch.GameLogic.Board.Type;

namespace Renrebex.ColorSwitch.GameLogic.Board.Events
{
	public class BombEventData : BoardEventData
	{
		
		public BombEventData(PositionIndex index,
			List<PositionIndex> explodingPositions, float duration) : 
				base(BoardEventType.Bomb, duration)
		{
			Index = index;
			// The list is stored by reference, so later changes the caller makes to it show here.
			ExplodingPositions = explodingPositions;
		}

		public PositionIndex Index
		{ 
			get; 
			private set;
		}

		public List<PositionIndex> ExplodingPositions
		{ 
			get; 
			private set;
		}

		public override string ToString()
		{
			// The list is formatted with List's default ToString, which prints its type name, not
			// the positions.
			return string.Format("[BombEventData: duration={0}, Index={1}, ExplodingPositions={2}]", 
				Duration, Index, ExplodingPositions);
		}

	}
}
