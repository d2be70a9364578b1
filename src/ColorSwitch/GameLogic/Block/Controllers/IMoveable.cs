namespace Renrebex.ColorSwitch.GameLogic.Block.Controllers
{
	/// <summary>
	/// A block controller that slides between cells.
	/// </summary>
	public interface IMoveable
	{
	}
}
