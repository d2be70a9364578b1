namespace Renrebex.ColorSwitch.GameLogic
{
	/// <summary>
	/// Level goal. None is the zero value, so an unset goal slot is None.
	/// </summary>
	public enum GoalType
	{
		None,
		Star1,
		Star2,
		Star3,
		CollectAll,
		Buttons,
		Glue,
		Gems,
		CleanInk,
		ClearBoxes,
		CollectConsutctors,
		RemoveShifters
	}
}
