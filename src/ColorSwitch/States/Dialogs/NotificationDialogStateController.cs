using Renrebex.Logic;

namespace Renrebex.ColorSwitch.States.Dialogs
{
	/// <summary>
	/// Notification dialog (no internet, Facebook connect results), opened with a
	/// NotificationDialogStateData. Close or back closes it. Type and the trigger types name the
	/// dialog-layer trigger and its close and show-restore values.
	/// </summary>
	public class NotificationDialogStateController : StateControllerBehaviour<NotificationDialogStateUiController, SceneStatePersistentData>
	{
		public enum NotificationDialogTriggerType
		{
			Close = (int)DialogsStates.NO_DIALOG,
			ShowRestore = (int)DialogsStates.RESTORE_DIALOG
		}

		public const int Type = DialogStates.STATES_PREFIX;

		protected override void OnStateEnter(System.Type previousStateType, object userData)
		{
			base.OnStateEnter(previousStateType, userData);

			NotificationDialogStateData data = (NotificationDialogStateData)userData;
			UiController.SetUi(data.DialogType);
		}

		public override bool OnMessageEvent(MessageEvent msgEvent)
		{
			switch (msgEvent.EventId)
			{
			case MessageEvents.Notification.Close:
			case MessageEvents.Notification.Back:
				Manager<SceneStateManager>.Instance.SetParameterIntTrigger((int)SceneStatePublicProperty.NOTIFICATION_DIALOG_STATE_SWITCH_EVENT, (int)DialogStateSwitchEvent.EXIT, null);
				return true;
			}
			return base.OnMessageEvent(msgEvent);
		}
	}
}
