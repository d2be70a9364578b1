using Renrebex.ColorSwitch.GameLogic.Block.Controllers;

namespace Renrebex.ColorSwitch.Pool {
	/// <summary>
	/// Pool of the block controllers of one block type.
	/// </summary>
	public class BlocksPool : AbstractPool<AbstractBlockController> {
	}
}
