using Renrebex.ColorSwitch.GameLogic.Scoring;

namespace Renrebex.ColorSwitch.GameLogic.Board
{
	/// <summary>
	/// Rules of one board: its goals and its score.
	/// </summary>
	public abstract class AbstractBoardLogic
	{
		public GoalManager GoalManager { get; protected set; }

		public AbstractScoreManager ScoreManager { get; protected set; }
	}
}
