namespace Renrebex.ColorSwitch.GameLogic.Board
{
	/// <summary>
	/// In-game power-ups. The values of ColorRemover and BlockRemover are the power-up booster ids.
	/// </summary>
	public enum PowerUpType
	{
		None = 0,
		ColorRemover = 1,
		BlockRemover = 2,
		AutoRainbowPiece = 3
	}
}
