namespace Renrebex.ColorSwitch.GameLogic
{
	/// <summary>
	/// Block colour. None marks a block without colour and Rainbow matches every colour.
	/// </summary>
	public enum ColorType
	{
		None,
		Red,
		Yellow,
		Green,
		Blue,
		Purple,
		Orange,
		Pink,
		Rainbow
	}
}
