using Renrebex.Logic;
using Renrebex.Logic.TutorialSM.Enum;

namespace Renrebex.ColorSwitch.Tutorial
{
	/// <summary>
	/// Receives the tutorial triggers of the screens. No tutorial is configured, so a trigger
	/// starts none.
	/// </summary>
	public class TutorialManager : Manager<TutorialManager>
	{
		public void OnTutorialTrigger(TutorialTriggerTypeEnum trigger, object data = null)
		{
		}
	}
}
