using Renrebex.Common;
using Renrebex.Logic;
using Renrebex.Social.Service.Fb;

namespace Renrebex.ColorSwitch.States.Dialogs
{
	/// <summary>
	/// The social login dialog, opened with a boxed bool: true when the messages button opened it.
	/// The login button starts a login when online; once logged in the dialog closes and, when it
	/// was opened for the messages, the messages screen opens.
	/// </summary>
	public class LoginDialogStateController : ClosableDialogStateController
	{
		private bool OpenMessagesOnLogin;

		protected override void OnStateEnter(System.Type previousStateType, object userData)
		{
			base.OnStateEnter(previousStateType, userData);

			OpenMessagesOnLogin = userData is bool && (bool)userData;
			Manager<Main>.Instance.EventBus.AddListener((int)EventName.ON_LOGIN_STATE_CHANGE, OnLoginStateChange);
		}

		protected override void OnStateExit(System.Type nextStateType)
		{
			base.OnStateExit(nextStateType);

			Manager<Main>.Instance.EventBus.RemoveListener((int)EventName.ON_LOGIN_STATE_CHANGE, OnLoginStateChange);
		}

		public override bool OnMessageEvent(MessageEvent msgEvent)
		{
			if (msgEvent.EventId == FbMessages.FB_LOG_IN_REQUEST)
			{
				if (AppPlugin.IsNetworkAvailable)
				{
					Manager<Main>.Instance.FacebookHelper.LogIn();
				}
				else
				{
					NotificationDialogStateData data = new NotificationDialogStateData(NotificationDialogStateData.NotificationDialogType.NoInternetConnection, this);
					Manager<SceneStateManager>.Instance.SetParameterIntTrigger((int)SceneStatePublicProperty.NOTIFICATION_DIALOG_STATE_SWITCH_EVENT, (int)DialogStateSwitchEvent.OPEN_NOTIFICATION_DIALOG, data);
				}
				return true;
			}
			return base.OnMessageEvent(msgEvent);
		}

		private void OnLoginStateChange(object eventData)
		{
			if (!Manager<Main>.Instance.FacebookHelper.LoggedIn)
			{
				return;
			}
			Manager<SceneStateManager>.Instance.SetParameterIntTrigger(DialogStates.STATES_PREFIX, (int)DialogStateSwitchEvent.EXIT, null);
			if (OpenMessagesOnLogin)
			{
				Manager<SceneStateManager>.Instance.SetParameterIntTrigger(MainSmController.Type, (int)MainSmController.MainSmTriggerType.Messages, null);
			}
		}
	}
}
