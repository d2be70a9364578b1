namespace Renrebex.ColorSwitch.States
{
	/// <summary>
	/// How a news pop-up was asked for: by the player, or automatically.
	/// </summary>
	public enum NewsPopUpMode
	{
		Manual,
		Auto
	}
}
