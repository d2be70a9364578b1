namespace Renrebex.ColorSwitch.UI.Model
{
	/// <summary>
	/// Score, goal scores and moves written by the game logic and read by the top bar each frame.
	/// </summary>
	public class TopPanelData
	{
		public int Score { get; private set; }

		public int[] GoalScore { get; private set; }

		public int Moves { get; private set; }

		public bool Reset { get; set; }

		public void UpdateScore(int score, int[] goalScore)
		{
			Score = score;
			GoalScore = goalScore;
		}

		public void UpdateMoves(int moves)
		{
			Moves = moves;
		}

		public void UpdateReset(bool reset)
		{
			Reset = reset;
		}
	}
}
