/*
 * Holds an integer weight for each trash reactivity mode and picks one mode at random, with
 * chances in proportion to the weights; by default only Restrictive has weight.
 */
using System;
using Renrebex.ColorSwitch.Utils;
using UnityEngine;

namespace Renrebex.ColorSwitch.GameLogic.Board
{
	[System.Serializable]
	public class TrashReactivityContainer
	{
		public int Random;
		public int Epic;
		public int SuperEpic;
		public int Restrictive = 1;

		public TrashReactivityContainer(int restrictive = 1, int random = 0, int epic = 0, int superEpic = 0)
		{
			Restrictive = restrictive;
			Random = random;
			Epic = epic;
			SuperEpic = superEpic;
		}

		public TrashReactivityMode GetMode()
		{
			int maxValue = Restrictive + Random + Epic + SuperEpic;
			// A zero total, for example when every weight is zero, returns None without drawing a
			// number.
			if (maxValue == 0)
			{
				return TrashReactivityMode.None;
			}

			float randomNr = GamePlayRandom.NextFloat(0, maxValue);
			// Thresholds add up step by step: weights 1, 2, 0, 1 give thresholds 1, 3, 3, 4, so a
			// draw of 2.5 returns Random and 3.5 returns SuperEpic; a zero weight adds nothing, so
			// its mode is never chosen.
			float threshold = Restrictive;

			if (randomNr < threshold)
			{
				return TrashReactivityMode.Restrictive;
			}
			threshold += Random;

			if (randomNr < threshold)
			{
				return TrashReactivityMode.Random;
			}
			threshold += Epic;

			if (randomNr < threshold)
			{
				return TrashReactivityMode.Epic;
			}
			threshold += SuperEpic;

			if (randomNr < threshold)
			{
				return TrashReactivityMode.SuperEpic;
			}
			// Reached only when the draw is not below the sum of all weights.
			return TrashReactivityMode.None;
		}

		public static TrashReactivityMode[] GetModes()
		{
			return UtilsEnum.GetValues<TrashReactivityMode>();
		}

		public override string ToString()
		{
			return string.Format("[TrashReactivity: Restrictive={0}, Random={1}, Epic={2}, SuperEpic={3}]", Restrictive, Random, Epic, SuperEpic);
		}
	}
}
