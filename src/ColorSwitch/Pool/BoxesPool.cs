/*
 * Pools BoxController instances with every AbstractPool default unchanged.
 */
using Renrebex.ColorSwitch.GameLogic.Block.Controllers;

namespace Renrebex.ColorSwitch.Pool {
	public class BoxesPool : AbstractPool<BoxController> {
	}
}
