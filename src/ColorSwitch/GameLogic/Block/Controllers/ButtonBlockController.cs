/*
 * A button block that can fall off the board: it moves to the given position with landing
 * animation disabled, then flies out, and the buttons goal updates once the fly-out lands.
 */
using Renrebex.ColorSwitch.GameLogic.Block.Data;
using Renrebex.ColorSwitch.GameLogic.Board;

namespace Renrebex.ColorSwitch.GameLogic.Block.Controllers {
	public class ButtonBlockController : PinnableBlockController {
		public override BlockType BlockType => BlockType.Button;

		public void FallDownOutOfBoard(MoveData moveData, PositionIndex newPosition) {
			SetLayerToOverlay();
			MoveBlock(
				new MoveData(moveData, false),
				newPosition,
				() => {
					FlyOut(Data.BlockType, null, null);
				},
				0f);
		}

		public override void OnFlyOutLandedSEQ() {
			GameManager.Instance.UpdateGoal(GoalType.Buttons);
		}
	}
}
