namespace Renrebex.ColorSwitch.GameLogic.Board
{
	/// <summary>
	/// Type of the flying animation of a burst block; None until one is set.
	/// </summary>
	public enum FlyOutType
	{
		None
	}
}
