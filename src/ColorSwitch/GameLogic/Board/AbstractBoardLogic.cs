using Renrebex.ColorSwitch.GameLogic.Board.Events;
using Renrebex.ColorSwitch.GameLogic.Scoring;

namespace Renrebex.ColorSwitch.GameLogic.Board
{
	/// <summary>
	/// Rules of one board: its goals, its score, the bucket and what a touch does.
	/// </summary>
	public abstract class AbstractBoardLogic
	{
		public GoalManager GoalManager { get; protected set; }

		public AbstractScoreManager ScoreManager { get; protected set; }

		/// <summary>
		/// The block that the next touch places.
		/// </summary>
		public abstract BucketData Bucket { get; }

		/// <summary>
		/// Plays a touch in the column and returns the board events it caused, in order.
		/// </summary>
		public abstract BoardEvents Touch(int column);

		/// <summary>
		/// Applies a pre-game booster and returns the board events it caused.
		/// </summary>
		public abstract BoardEvents ApplyBooster(GameBoosterType booster);
	}
}
