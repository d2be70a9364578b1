/*
 * Defines an enum of background texture kinds with one member.
 */
namespace Renrebex.ColorSwitch.GameLogic
{
	public enum BackgroundTextureType
	{
		A
	}
}
