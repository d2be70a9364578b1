using Renrebex.Logic;

namespace Renrebex.ColorSwitch.States.Dialogs
{
	/// <summary>
	/// A dialog that the code opens but that has nothing of its own to do here: back or close
	/// shuts it.
	/// </summary>
	public abstract class ClosableDialogStateController : StateControllerBehaviour<StateControllerUiBehaviour, SceneStatePersistentData>
	{
		public override bool OnMessageEvent(MessageEvent msgEvent)
		{
			switch (msgEvent.EventId)
			{
			case MessageEventIds.BACK_BUTTON_PRESS:
			case MessageId.BACK_BUTTON:
			case Renrebex.MessageEvents.Dialog.Close:
				Manager<SceneStateManager>.Instance.SetParameterIntTrigger(DialogStates.STATES_PREFIX, (int)DialogStateSwitchEvent.EXIT, null);
				return true;
			}
			return base.OnMessageEvent(msgEvent);
		}
	}

	/// <summary>
	/// The roulette dialog, opened from the level tree once the roulette timer has run out.
	/// </summary>
	public class RouletteDialogStateController : ClosableDialogStateController
	{
	}

	/// <summary>
	/// The share dialog of the level tree.
	/// </summary>
	public class ShareDialogStateController : ClosableDialogStateController
	{
	}

	/// <summary>
	/// The quick play dialog of the level tree.
	/// </summary>
	public class QuickPlayDialogStateController : ClosableDialogStateController
	{
	}

	/// <summary>
	/// The update banner, shown over the level tree while an update can be offered.
	/// </summary>
	public class UpdateBannerDialogStateController : ClosableDialogStateController
	{
	}
}
