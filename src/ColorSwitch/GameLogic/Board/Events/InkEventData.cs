/*
 * Carries an ink event for one position together with the ParentBlockData read from the match
 * info. The constructor reads that info with no null check, so it must be non-null.
 */
using Renrebex.ColorSwitch.GameLogic.Block.Data;
using Renrebex.ColorSwitch.GameLogic.Board.Interface;
using Renrebex.ColorSwitch.GameLogic.Board.Type;

namespace Renrebex.ColorSwitch.GameLogic.Board.Events
{
	public class InkEventData : BoardEventData
	{
		public InkEventData(MatchInfo matchInfo, PositionIndex index, float duration) : 
			base(BoardEventType.Ink, duration)
		{
			Index = index;
			ParentBlockData = matchInfo.ParentBlockData;
		}

		public PositionIndex Index
		{ 
			get;
			private set;
		}

		public MatchInfo ParentBlockData
		{
			get; 
			private set;
		}

		public override string ToString()
		{
			return string.Format("[InkEventData: Index={0}, Duration={1}]", Index, Duration);
		}

	}
}
