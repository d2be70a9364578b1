using UnityEngine;

namespace Renrebex.ColorSwitch.GameLogic.Effects
{
	/// <summary>
	/// What a board score effect shows: the score, where it starts and its tint.
	/// </summary>
	public class BoardScoreData
	{
		public BoardScoreData(Vector3 initPosition, int score, Color color)
		{
			InitPosition = initPosition;
			Score = score;
			Color = color;
		}

		public Vector3 InitPosition { get; private set; }

		public int Score { get; private set; }

		public Color Color { get; private set; }
	}
}
