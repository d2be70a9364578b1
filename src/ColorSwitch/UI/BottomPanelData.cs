namespace Renrebex.ColorSwitch.UI
{
	/// <summary>
	/// Power bar values shared by the bottom panel and the power bar, which polls them each frame.
	/// </summary>
	public class BottomPanelData
	{
		public int PowerBarProgress { get; set; }

		/// <summary>
		/// Zero or less hides the power bar.
		/// </summary>
		public int PowerBarMaxProgress { get; set; }
	}
}
