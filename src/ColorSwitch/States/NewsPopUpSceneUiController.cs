namespace Renrebex.ColorSwitch.States
{
	/// <summary>
	/// UI of the news pop-up state; the news itself is shown by the news plugin.
	/// </summary>
	public class NewsPopUpSceneUiController : StateControllerUiBehaviour
	{
	}
}
