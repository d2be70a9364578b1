namespace Renrebex.ColorSwitch.GameLogic.Block.Controllers
{
	/// <summary>
	/// A block controller that can carry pins.
	/// </summary>
	public interface IPinnable
	{
	}
}
