using Renrebex.Logic;

namespace Renrebex.ColorSwitch.States.Scene
{
	/// <summary>
	/// Settings scene: its legal cell opens the legal terms screen, which returns here; back
	/// returns to the menu.
	/// </summary>
	public class SettingsSceneStateController : CommonSceneStateController<StateControllerUiBehaviour, SceneStatePersistentData>
	{
		public override bool OnMessageEvent(MessageEvent msgEvent)
		{
			switch (msgEvent.EventId)
			{
			case MessageEvents.Settings.Cell:
				Manager<SceneStateManager>.Instance.SetParameterIntTrigger((int)SceneStateMachine.SceneParameterEvents.SwitchScene, SceneStateMachine.LegalTermsScene, null);
				return true;
			case MessageId.BACK_BUTTON:
				Manager<SceneStateManager>.Instance.SetParameterIntTrigger(MainSmController.Type, (int)MainSmController.MainSmTriggerType.Menu, null);
				return true;
			}
			return base.OnMessageEvent(msgEvent);
		}
	}
}
