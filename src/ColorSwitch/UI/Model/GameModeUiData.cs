using System.Collections.Generic;
using Renrebex.ColorSwitch.GameLogic;

namespace Renrebex.ColorSwitch.UI.Model
{
	/// <summary>
	/// The level's two goals as shown: their types, the value shown for each and whether each
	/// is achieved.
	/// </summary>
	public class GameModeUiData
	{
		private readonly Dictionary<GoalType, int> GoalValues = new Dictionary<GoalType, int>();

		public GoalType Goal1Type { get; private set; }

		public GoalType Goal2Type { get; private set; }

		public GoalStatus Goal1Achieved { get; private set; }

		public GoalStatus Goal2Achieved { get; private set; }

		public bool GameOver { get; private set; }

		public void UpdateGameMode(GoalType goal1, GoalType goal2)
		{
			Goal1Type = goal1;
			Goal2Type = goal2;
		}

		/// <summary>
		/// The value shown for the goal; 0 before any is set.
		/// </summary>
		public int GetGoalValue(GoalType goalType)
		{
			int value;
			return GoalValues.TryGetValue(goalType, out value) ? value : 0;
		}

		public void SetGoalValue(GoalType goalType, int value)
		{
			GoalValues[goalType] = value;
		}

		public void UpdateGoalValue(GoalType goalType, int value)
		{
			SetGoalValue(goalType, value);
		}

		public void UpdateGoal1Achieved(GoalStatus achieved)
		{
			Goal1Achieved = achieved;
		}

		public void UpdateGoal2Achieved(GoalStatus achieved)
		{
			Goal2Achieved = achieved;
		}

		public void UpdateGameOver(bool gameOver)
		{
			GameOver = gameOver;
		}

		/// <summary>
		/// A reset clears the values, the achieved marks and the game-over flag.
		/// </summary>
		public void UpdateReset(bool reset)
		{
			if (!reset)
			{
				return;
			}
			GoalValues.Clear();
			Goal1Achieved = GoalStatus.None;
			Goal2Achieved = GoalStatus.None;
			GameOver = false;
		}
	}
}
