/*
 * Drives the inbox screen where life messages are accepted or sent. On enter it subscribes to
 * message-refresh and life-change events, fills the list, syncs with the messaging manager and
 * logs how many messages there are. On exit it unsubscribes and syncs again. Every list rebuild
 * goes through PopulateMessageList. While the UI is animating cells, that method stores the newest
 * list in CachedMessages, and OnPreUpdate replays it once the animations end.
 */
using Renrebex.ColorSwitch.Utils;
using Renrebex.ColorSwitch.Messaging;
using Renrebex.ColorSwitch.Ui.Cell;
using Renrebex.Logic;
using Renrebex.Logging;
using System.Collections.Generic;
using Renrebex.Log;
using Renrebex.ColorSwitch.Gameplay;
using UnityEngine;
using Renrebex.ColorSwitch.GameLogic;
using Renrebex.ColorSwitch.States.Dialogs;
using System.Collections;
using Renrebex.Gameplay.Messaging;
using Renrebex.Util;
using MsgCell = Renrebex.ColorSwitch.Ui.Cell.MessagesCellData;

namespace Renrebex.ColorSwitch.States
{
	public class MessagesSceneStateController : StateControllerBehaviour<MessagesStateUiController, SceneStatePersistentData>
	{
		/// <summary>
		/// The latest list that arrived during a cell animation. A newer arrival replaces an older
		/// one, so only the last is shown.
		/// </summary>
		IList<CsMessage> CachedMessages;
		MainGameLogic MainGameLogic;

		protected override void OnStateEnter(System.Type previousStateType, object userData)
		{
			base.OnStateEnter(previousStateType, userData);

			MainGameLogic = Main.Instance.MainGameLogic;

			Main.Instance.EventBus.AddListener((int)GameEvent.SHOULD_REFRESH_MESSAGES, ReceivedMessages);
			MainGameLogic.OnLifeChange += OnLivesUpdated;

			GetAndPopulateMessageList();

			Main.Instance.MessagingManager.SyncMessages();

			Main.Instance.BqTracker.CreateBuilder("messages", "check-messages", false)
				.SetP4(CollectionUtils.Count<CsMessage>(Main.Instance.MessagingManager.Messages))
				.Add();
		}

		protected override void OnStateExit (System.Type nextStateType)
		{
			base.OnStateExit(nextStateType);

			Main.Instance.EventBus.RemoveListener((int)GameEvent.SHOULD_REFRESH_MESSAGES, ReceivedMessages);
			MainGameLogic.OnLifeChange -= OnLivesUpdated;

			Main.Instance.MessagingManager.SyncMessages();
		}

		public override bool OnMessageEvent(MessageEvent msgEvent)
		{
			// This is null for events whose ObjectData1 is not a message cell. Only the accept and
			// send cases read it.
			MsgCell cellData = msgEvent.ObjectData1 as MsgCell;
			switch (msgEvent.EventId)
			{
				case MessageId.BACK_BUTTON:
					Manager<SceneStateManager>.Instance.SetParameterIntTrigger(MainSmController.Type, (int)MainSmController.MainSmTriggerType.LevelTree, null);
					return true;

				case MessageId.MESSAGES_ACCEPT:
					// An accept only goes through when lives are below the maximum. Otherwise the
					// heart wobbles and the message stays.
					if (MainGameLogic.Lives < MainGameLogic.MaxLives)
					{
						// The energy text stops live updates here. The UI turns them back on
						// through UpdateLivesCount once the accept animation completes.
						UiController.StopUpdatingEnergyText();
						// The life-change handler is detached around AcceptLife, so a life change
						// raised during that call does not start a list rebuild.
						MainGameLogic.OnLifeChange -= OnLivesUpdated;
						UiController.PlayAcceptAnimation(msgEvent.ObjectData1, true);
						Main.Instance.MessagingManager.AcceptLife(cellData.UserMessageData);
						MainGameLogic.OnLifeChange += OnLivesUpdated;
					}
					else
					{
						UiController.WobbleHeart();
					}
					return true;

				case MessageId.MESSAGES_SEND:
					UiController.PlaySendAnimation(msgEvent.ObjectData1, true);
					Main.Instance.MessagingManager.SendLife(cellData.UserMessageData);
					return true;

				case MessageId.INVITE_BUTTON:
					// The method returns true only when a network is available. Offline, it opens
					// the no-connection dialog, and the invite is skipped.
					if (OpenNoConnectionDialogIfNeeded())
					{
						if (Main.Instance.SocialNetwork.SocialHelper.NativeInviteSupport)
						{
							Main.Instance.SocialNetwork.SocialHelper.InviteFriends();
						}
					}

					return true;
			}

			return base.OnMessageEvent(msgEvent);
		}

		void GetAndPopulateMessageList()
		{
			PopulateMessageList(Main.Instance.MessagingManager.Messages);
		}

		void ReceivedMessages(object receivedMessages)
		{
			PopulateMessageList(receivedMessages as IList<CsMessage>);
		}

		void PopulateMessageList(IList<CsMessage> messages)
		{
			// This check comes before the empty check, so even an empty list waits until the
			// animations have ended.
			if (UiController.AreCellsAnimating)
			{
				CachedMessages = messages;
				return;
			}

			if (messages == null || messages.Count == 0)
			{
				UiController.SetNoMessagesVisibility(true);
				return;
			}

			UiController.SetNoMessagesVisibility(false);

			// The list is sorted in place, so the caller's list is reordered as well.
			List<CsMessage> messageList = messages as List<CsMessage>;
			// Puts LIFE_GIVE ahead of LIFE_NEEDS. Every other pair counts as equal, and since
			// List.Sort is not stable, their relative order may change.
			messageList.Sort((CsMessage x, CsMessage y) =>
				{
					if (x.Type == "LIFE_GIVE" && y.Type == "LIFE_NEEDS")
					{
						return -1;
					}
					if (y.Type == "LIFE_GIVE" && x.Type == "LIFE_NEEDS")
					{
						return 1;
					}
					else
					{
						return 0;
					}
				});
			// The full-lives flag is copied into each cell when it is built, which is why
			// OnLivesUpdated rebuilds the whole list.
			UiController.ShowMessages(messageList, MainGameLogic.HasMaxLives);
		}

		public override void OnPreUpdate(float deltaTime)
		{
			base.OnPreUpdate(deltaTime);

			// Waits until no cell is animating, replays the stored list once, and then clears it.
			if (CachedMessages != null && !UiController.AreCellsAnimating)
			{
				PopulateMessageList(CachedMessages);

				CachedMessages = null;
			}
		}

		private bool OpenNoConnectionDialogIfNeeded()
		{
			bool hasInternetConnection = Renrebex.Common.AppPlugin.IsNetworkAvailable;
			if (!hasInternetConnection)
			{
				NotificationDialogStateData data = new NotificationDialogStateData(NotificationDialogStateData.NotificationDialogType.NoInternetConnection, this);
				Manager<SceneStateManager>.Instance.SetParameterIntTrigger((int)SceneStatePublicProperty.NOTIFICATION_DIALOG_STATE_SWITCH_EVENT, (int)DialogStateSwitchEvent.OPEN_NOTIFICATION_DIALOG, data);
			}
			return hasInternetConnection;
		} 

		public void OnLivesUpdated(int lives)
		{
			GetAndPopulateMessageList();
		}

	}
}
