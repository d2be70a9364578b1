/*
 * Runs the invite friends dialog and closes it when it no longer applies. While the state is
 * active, two event bus listeners watch for changes. A login closes the dialog and moves the scene
 * to the life purchase flow. Losing the social network closes the dialog on its own. Back and
 * no-internet-close events exit the dialog. An invite request first checks the network, then calls
 * the native invite only when the platform supports it.
 */
using Renrebex.Logic;
using Renrebex.ColorSwitch.GameLogic;
using Renrebex.ColorSwitch.UI.Controller;
using Renrebex.Util;
using Renrebex.Common;

namespace Renrebex.ColorSwitch.States.Dialogs
{
	/// <summary>
	/// Handles listening to events on the Invite Friends Dialog state.
	/// </summary>
	public class InviteFriendsDialogStateController : StateControllerBehaviour<InviteFriendsDialogStateUiController, SceneStatePersistentData>
	{
		protected override void OnStateEnter (System.Type previousStateType, object userData)
		{
			base.OnStateEnter (previousStateType, userData);

			// Each listener is added here and removed in OnStateExit with the same handler, so the
			// handlers run only while this dialog is active and don't pile up across re-entries.
			Manager<Main>.Instance.EventBus.AddListener((int)EventName.ON_LOGIN_STATE_CHANGE, OnLoginStateChange);
			// Make the dialog disappear if switched to no-internet grid
			Manager<Main>.Instance.EventBus.AddListener((int)EventName.IAP_REFRESH_STATE, OnGridIapsChange);
		}

		protected override void OnStateExit (System.Type nextStateType)
		{
			base.OnStateExit (nextStateType);

			Manager<Main>.Instance.EventBus.RemoveListener((int)EventName.ON_LOGIN_STATE_CHANGE, OnLoginStateChange);
			Manager<Main>.Instance.EventBus.RemoveListener((int)EventName.IAP_REFRESH_STATE, OnGridIapsChange);
		}

		private void OnLoginStateChange(System.Object eventData)
		{
			if (Manager<Main>.Instance.SocialNetwork.SocialHelper.LoggedIn)
			{
				// Both triggers are set together: the scene switches to the life purchase flow and
				// this dialog is exited.
				Manager<SceneStateManager>.Instance.SetParameterIntTrigger((int)ScenePublicProperty.STATE_SWITCH_EVENT, (int)SceneStateSwitchEvent.GAME_TO_LIFE_PURCHASE, null);
				Manager<SceneStateManager>.Instance.SetParameterIntTrigger((int)SceneStatePublicProperty.DIALOG_STATE_SWITCH_EVENT, (int)DialogStateSwitchEvent.EXIT, null);
			}
		}

		private void OnGridIapsChange(System.Object eventData)
		{
			// Triggered by an IAP refresh, but the test is on the social helper, so a refresh that
			// leaves the social network available keeps the dialog open.
			if (!Manager<Main>.Instance.SocialNetwork.SocialHelper.Available)
			{
				Manager<SceneStateManager>.Instance.SetParameterIntTrigger((int)SceneStatePublicProperty.DIALOG_STATE_SWITCH_EVENT, (int)DialogStateSwitchEvent.EXIT, null);
			}
		}

		public override bool OnMessageEvent(MessageEvent msgEvent)
		{
			switch (msgEvent.EventId)
			{
				// Back button/event pressed
				case MessageEventIds.BACK_BUTTON_PRESS:
				case MessageEventIds.NO_INTERNET_DIALOG_CLOSE:
				{
					Manager<SceneStateManager>.Instance.SetParameterIntTrigger((int)SceneStatePublicProperty.DIALOG_STATE_SWITCH_EVENT, (int)DialogStateSwitchEvent.EXIT, null);
					return true;
				}
				case MessageEventIds.INVITE_FRIENDS:
				{
					// False means offline, and the no internet notification has already been
					// opened, so the event is consumed without inviting.
					if (!OpenNoConnectionDialogIfNeeded())
					{
						// Not enough internet
						return true;
					}
					// Without native invite support nothing is sent, yet the event still counts as
					// handled.
					if (Manager<Main>.Instance.SocialNetwork.SocialHelper.NativeInviteSupport)
					{
						Manager<Main>.Instance.SocialNetwork.SocialHelper.InviteFriends();
					}
					return true;
				}
			}

			// Events not matched above go to the base controller.
			return base.OnMessageEvent(msgEvent);
		}

		private bool OpenNoConnectionDialogIfNeeded()
		{
			bool isNetworkAvailable = AppPlugin.IsNetworkAvailable;
			if (!isNetworkAvailable)
			{
				// The notification data carries this controller along with the no internet type.
				NotificationDialogStateData noConnectionDialogState = new NotificationDialogStateData(NotificationDialogStateData.NotificationDialogType.NoInternetConnection, this);
				Manager<SceneStateManager>.Instance.SetParameterIntTrigger((int)SceneStatePublicProperty.NOTIFICATION_DIALOG_STATE_SWITCH_EVENT, (int)DialogStateSwitchEvent.OPEN_NOTIFICATION_DIALOG, noConnectionDialogState);
			}

			return isNetworkAvailable;
		}
	}
}
