/*
 * Kind of hint shown on the board; Default is its only member.
 */
namespace Renrebex.ColorSwitch.GameLogic
{
	public enum HintType
	{
		Default
	}
}
