namespace Renrebex.ColorSwitch.GameLogic.Board
{
	/// <summary>
	/// Random numbers for gameplay decisions.
	/// </summary>
	public static class GamePlayRandom
	{
		private static readonly System.Random Random = new System.Random();

		/// <summary>
		/// A value in [min, max).
		/// </summary>
		public static float NextFloat(float min, float max)
		{
			return min + (float)Random.NextDouble() * (max - min);
		}
	}
}
