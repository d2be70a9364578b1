/*
 * Carries a ColorRemoverFlyIn event: the target position and its duration. ToString labels
 * TargetIndex as "Index".
 */
using Renrebex.ColorSwitch.GameLogic.Board.Interface;
using Renrebex.ColorSwitch.GameLogic.Board.Type;

namespace Renrebex.ColorSwitch.GameLogic.Board.Events
{
	public class ColorRemoverFlyInEventData : BoardEventData
	{
		
		public ColorRemoverFlyInEventData(PositionIndex index, float duration) : 
			base(BoardEventType.ColorRemoverFlyIn, duration)
		{
			TargetIndex = index;
		}

		public PositionIndex TargetIndex
		{ 
			get; 
			private set;
		}

		public override string ToString()
		{
			return string.Format("[ColorRemoverFlyInEventData: Index={0}, Duration={1}]", TargetIndex, Duration);
		}

	}
}
