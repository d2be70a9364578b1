namespace Renrebex.ColorSwitch.GameLogic.Board
{
	/// <summary>
	/// How the trash reacts to the board; None when no mode has any weight.
	/// </summary>
	public enum TrashReactivityMode
	{
		None,
		Restrictive,
		Random,
		Epic,
		SuperEpic
	}
}
