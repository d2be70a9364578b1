/*
 * Only member is None, which the board logic passes for every match.
 */
namespace Renrebex.ColorSwitch.GameLogic.Board
{
	public enum MatchTriggerType
	{
		None
	}
}
