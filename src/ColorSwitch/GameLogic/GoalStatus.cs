namespace Renrebex.ColorSwitch.GameLogic
{
	/// <summary>
	/// State of one goal; None is the same value as NONE (not decided yet).
	/// </summary>
	public enum GoalStatus
	{
		NONE,
		Achieved,
		Failed,
		None = NONE
	}
}
