namespace Renrebex.ColorSwitch.GameLogic.Block.Controllers {
	/// <summary>
	/// A colour block of the board; like the button it can carry boxes and pins.
	/// </summary>
	public class ColorBlockController : PinnableBlockController {
		public override BlockType BlockType => BlockType.Color;
	}
}
