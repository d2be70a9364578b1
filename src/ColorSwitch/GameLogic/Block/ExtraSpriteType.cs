namespace Renrebex.ColorSwitch.GameLogic.Block
{
	/// <summary>
	/// Sprites of BlockTextures that show no block of the board.
	/// </summary>
	public enum ExtraSpriteType
	{
		None
	}
}
