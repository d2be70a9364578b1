using Renrebex.ColorSwitch.GameLogic.Block.Controllers;

namespace Renrebex.ColorSwitch.Pool {
	/// <summary>
	/// Pool of pin visuals used by pinnable blocks.
	/// </summary>
	public class PinsPool : AbstractPool<PinController> {
	}
}
