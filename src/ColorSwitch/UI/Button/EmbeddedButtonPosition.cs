namespace Renrebex.ColorSwitch.UI.Button
{
	/// <summary>
	/// Where a button embedded in a level button sits; None when it has none.
	/// </summary>
	public enum EmbeddedButtonPosition
	{
		None
	}
}
