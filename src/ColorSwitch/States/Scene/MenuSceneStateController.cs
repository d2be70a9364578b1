/*
 * Controls the main menu scene. It sets the music trigger on entry and, on each pre-update, first
 * checks for a pending user-state restore and then for a custom level to launch. Menu buttons map
 * to state-machine triggers: play goes to the level tree, the more-games button goes to the
 * messages screen, and back fires the notification dialog trigger.
 */
using System;
using Renrebex.Logging;
using Renrebex.Logic;
using Renrebex.ColorSwitch.Utils;
using UnityEngine;
using Renrebex.ColorSwitch.GameLogic;
using Renrebex.ColorSwitch.Gameplay.Audio;
using Renrebex.ColorSwitch.UI;
using Renrebex.Common;
using Renrebex.Promo.Reward;
using Renrebex.ColorSwitch.States.Dialogs;
using Renrebex.ColorSwitch.DataTransfer;
using Renrebex.ColorSwitch.Cloud;
using Renrebex.Log;
using UnityEngine.UI;

namespace Renrebex.ColorSwitch.States.Scene
{
	public class MenuSceneStateController : CommonSceneStateController<MenuSceneStateUiController, SceneStatePersistentData>
	{
		public string Tag
		{
			get { return GetType().Name; }
		}
		CSLevelData CustomLevel;

		protected override void OnStateEnter(Type previousStateType, object userData)
		{
			// The music trigger is set before the base enter runs.
			Manager<GameAudioManager>.Instance.MusicStateMachine.SetIntTriggerParameter(MusicManager.Enum.ParamNameEnum, (int)MusicManager.Enum.PARAM_VALUES.ENTER_LEVEL, null);

			base.OnStateEnter(previousStateType, userData);
		}

		protected override void OnStateExit(Type nextStateType)
		{
			base.OnStateExit(nextStateType);
		}

		public override void OnPreUpdate(float deltaTime)
		{
			base.OnPreUpdate(deltaTime);

			// The restore dialog is only opened when no other dialog is showing. The return then
			// skips the custom-level check for that frame.
			if (Main.Instance.UserStateRestoreHelper.IsRestoreReady && !SceneStateUtils.IsAnyDialogOpen)
			{
				RestoreDialogStateData stateData = Main.Instance.UserStateRestoreHelper.GetRestoreDialogStateData();
				if (stateData != null)
				{
					Manager<SceneStateManager>.Instance.SetParameterIntTrigger(NotificationDialogStateController.Type,
						(int)NotificationDialogStateController.NotificationDialogTriggerType.ShowRestore, stateData);
					return;
				}
			}

			// While CustomLevel is non-null, every pre-update builds fresh GameData from it and
			// fires the CustomLevel trigger.
			if (CustomLevel != null) {
				GameData gameData = new GameData(CustomLevel);
				Manager<SceneStateManager>.Instance.SetParameterIntTrigger(MainSmController.Type, (int)MainSmController.MainSmTriggerType.CustomLevel, gameData);
			}
		}

		public override bool OnMessageEvent(MessageEvent msgEvent)
		{
			switch (msgEvent.EventId)
			{
			case MessageId.BACK_BUTTON:
				// The value 7 is passed as it stands.
				Manager<SceneStateManager>.Instance.SetParameterIntTrigger(NotificationDialogStateController.Type, 7, null);
				return true;

			case MessageId.PLAY_BUTTON_PRESSED:
				Manager<SceneStateManager>.Instance.SetParameterIntTrigger(MainSmController.Type, (int)MainSmController.MainSmTriggerType.LevelTree, null);
				return true;

			case MessageId.MORE_GAMES_BUTTON_PRESSED:
				Manager<SceneStateManager>.Instance.SetParameterIntTrigger(MainSmController.Type, (int)MainSmController.MainSmTriggerType.Messages, null);
				return true;
			}

			return base.OnMessageEvent(msgEvent);
		}
	}
}
