/*
 * A value-type bundle of end-of-level results handed to a game dialog: goal statuses and stats,
 * score, stars, level numbers and booster data.
 */
using System.Collections.Generic;
using Renrebex.ColorSwitch.GameLogic;
using Renrebex.ColorSwitch.Model;
using Renrebex.ColorSwitch.UI;
using Renrebex.Util;

namespace Renrebex.ColorSwitch.States.Dialogs
{
	public struct GameDialogSceneStateData
	{
		public GoalStatus IsGoal1Achieved { get; set; }

		public GoalStatus IsGoal2Achieved { get; set; }

		public Pair<GoalType, int> Goal1Stats { get; private set; }

		public Pair<GoalType, int> Goal2Stats { get; private set; }

		/// <summary>
		/// Because this is a struct, calling a setter on a copy, such as one returned by a property
		/// getter, changes only that copy.
		/// </summary>
		public void SetGoal1Stats(Pair<GoalType, int> goalStats)
		{
			Goal1Stats = goalStats;
		}

		public void SetGoal2Stats(Pair<GoalType, int> goalStats)
		{
			Goal2Stats = goalStats;
		}

		public int Score { get; set; }

		public int Stars { get; set; }

		public int DisplayLevel { get; set; }

		public int UnlockedLevel { get; set; }

		/// <summary>
		/// A reference field, so every copy of the struct shares the same list instance.
		/// </summary>
		public List<BoosterData> BoosterData;
	}
}
