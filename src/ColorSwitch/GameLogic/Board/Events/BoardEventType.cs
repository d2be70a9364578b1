namespace Renrebex.ColorSwitch.GameLogic.Board.Events
{
	/// <summary>
	/// Kind of a board event, one per BoardEventData subclass.
	/// </summary>
	public enum BoardEventType
	{
		Burst,
		Clear,
		Shift,
		Ink,
		Bomb,
		ColorRemoverFlyIn,
		GlueReached,
		RockerFlyOut
	}
}
