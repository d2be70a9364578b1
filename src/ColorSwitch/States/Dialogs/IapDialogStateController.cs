/*
 * Runs the in-app purchase dialog state, which shows the coin packs and one suggested bundle,
 * forwards purchase messages to the purchase helper, and closes itself when the purchase succeeds,
 * the close button is pressed or the reward-dialog close event arrives. Entering the state stores
 * the caller's IapDialogData, forces music mute, and subscribes to the event bus. Exiting restores
 * the user's mute setting and removes that subscription, so enter and exit must stay paired. On
 * close, CloseIapDialog may re-post a pause command to the caller and may queue a manual news
 * pop-up.
 */
using Renrebex.Logic;
using Renrebex.Logging;
using Renrebex.Purchase;
using Renrebex.ColorSwitch.Gameplay;
using Renrebex.Promo.News.Manual;
using Renrebex.ColorSwitch.States;
using Renrebex.ColorSwitch.Utils;
using System.Collections.Generic;
using Renrebex.ColorSwitch.Ui.Cell;
using Renrebex.ColorSwitch.GameLogic;
using Renrebex.Log;
using Renrebex.UI;
using UnityEngine;
using Renrebex.ColorSwitch.Gameplay.Audio;

namespace Renrebex.ColorSwitch.States.Dialogs
{
	public class IapDialogStateController : StateControllerBehaviour<IapDialogStateUiController, SceneStatePersistentData>
	{
		private const string Tag = "IapDialogStateController";
		/// <summary>
		/// Caller-supplied context, kept from state enter until close, so that CloseIapDialog and
		/// CanOpenPromoNews can see what opened the dialog.
		/// </summary>
		IapDialogData PreviousSceneData;
		/// <summary>
		/// The user's music-mute setting from before this state forced mute on, written back on
		/// exit.
		/// </summary>
		bool WasMusicMuted;

		/// <summary>
		/// Passed as userData when the dialog opens: Data is the opener's own state data, and
		/// TriggerMessageEvent, when set, makes closing re-post a pause command.
		/// </summary>
		public struct IapDialogData
		{
			public object Data;
			public MessageEvent TriggerMessageEvent;

			public IapDialogData(object data, MessageEvent triggerMessageEvent)
			{
				Data = data;
				TriggerMessageEvent = triggerMessageEvent;
			}
		};

		public override bool OnMessageEvent(MessageEvent msgEvent)
		{
			switch (msgEvent.EventId)
			{
				case MessageId.CLOSE_BUTTON_PRESSED:
				case MessageId.IAP_SUCCESS:
					// Both the close button and a finished purchase end up here. Purchase messages
					// only start processing and leave the closing to IAP_SUCCESS.
					CloseIapDialog();
					return true;
				case MessageId.OFFER_PURCHASED:
				case MessageId.SINGLE_COIN_PACK_PURCHASED:
					PurchasePack purchasePack = (PurchasePack)msgEvent.ObjectData1;
					Main.Instance.PurchaseHelper.ProcessPurchase(purchasePack);
					//Close is done via IAP_SUCCESS
					return true;
			}

			return base.OnMessageEvent(msgEvent);
		}

		private void CloseIapDialog()
		{
			// Fires the dialog's switch trigger. The value 2 is passed as it stands.
			Manager<SceneStateManager>.Instance.SetParameterIntTrigger((int)SceneStatePublicProperty.IAP_DIALOG_STATE_SWITCH_EVENT, 2, null);

			// The pause command carries the whole IapDialogData back, so a dialog opened from a
			// paused game can return to that pause.
			if(PreviousSceneData.TriggerMessageEvent != null)
			{
				Manager<MessageEventManager>.Instance.Post(MessageId.PAUSE_GAME_CMD, 0, 0, 0.0f, 0.0f, null, PreviousSceneData, null);
			}

			// News is only queued after the close trigger has been set, so it opens after the
			// dialog has been dismissed.
			if (CanOpenPromoNews()) 
			{
				NewsPopUpData popUpData = new NewsPopUpData(NewsPopUpMode.Manual, ManualNewsPlacementType.END);
				Manager<SceneStateManager>.Instance.SetParameterIntTrigger(NewsPopUpSmController.NewsPopupSmType, (int)NewsPopUpSmController.NewsPopupSmTriggerType.MANUAL_NEWS, popUpData);
			}
		}

		protected override void OnStateEnter(System.Type previousStateType, object userData)
		{
			base.OnStateEnter(previousStateType, userData);

			// userData must be a boxed IapDialogData. Unboxing null or any other type throws here.
			PreviousSceneData = (IapDialogData)userData;
			List<PurchasePack> purchasePacks = Main.Instance.PurchaseHelper.CoinPacks;
			UiController.RefreshData(purchasePacks);

			if (purchasePacks != null && purchasePacks.Count > 0)
			{
				IapPack lastNextIapPack = null;
				PurchasePack nextPurchasePack = null;
				// Asks the purchase manager for bundles in turn, feeding each answer back in,
				// until one yields a valid purchase pack. If the manager repeats its last answer,
				// the loop stops. That includes null on the first call, since null equals the
				// starting value. In that case nextPurchasePack stays null and the bundle UI is
				// cleared.
				while(nextPurchasePack == null)
				{
					IapPack nextIapPack = Main.Instance.PurchaseManager.DetermineNextBundle(lastNextIapPack);

					if (nextIapPack == lastNextIapPack)
					{
						// if all next Iap Packs are invalid we will never fill nextPurchasePack so we have to break here
						break;
					}
					else
					{
						
						lastNextIapPack = nextIapPack;
						nextPurchasePack = Main.Instance.PurchaseHelper.CreateValidPurchasePack(nextIapPack);
					}
				}

				UiController.SetBundleUi(nextPurchasePack);
			}
			else
			{
				UiController.SetBundleUi(null);
			}
				
			// Saves the user's setting before forcing mute, so OnStateExit can put back exactly
			// what was there.
			WasMusicMuted = Manager<GameAudioManager>.Instance.UserMusicMute;
			Manager<GameAudioManager>.Instance.UserMusicMute = true; 
		
			// Added on every enter and removed on every exit, so the handler is attached only
			// while the dialog is active.
			Manager<Main>.Instance.EventBus.AddListener((int)GameEvent.SHOULD_CLOSE_REWARD_DLG, OnCloseRewardDialog);
		}

		protected override void OnStateExit(System.Type nextStateType)
		{
			base.OnStateExit(nextStateType);

			Manager<GameAudioManager>.Instance.UserMusicMute = WasMusicMuted;

			Manager<Main>.Instance.EventBus.RemoveListener((int)GameEvent.SHOULD_CLOSE_REWARD_DLG, OnCloseRewardDialog);
		}

		/// <summary>
		/// Returns true only for a game-lost opener that ran out of moves, with at most one life
		/// left, when the manual news manager allows the END placement. For example, with Lives 1
		/// it passes the lives check, and with Lives 2 it returns false.
		/// </summary>
		protected virtual bool CanOpenPromoNews()
		{
			if (PreviousSceneData.Data == null)
			{
				return false;
			}
			
			if (!(PreviousSceneData.Data is GameLostDialogStateData))
			{
				return false;
			}

			GameLostDialogStateData stateData = (GameLostDialogStateData)PreviousSceneData.Data;
			if (!stateData.IsOutOfMoves)
			{
				return false;
			}

			if (Main.Instance.MainGameLogic.Lives > 1)
			{
				return false;
			}
			if (!Main.Instance.ManualNewsManager.CanOpenManualNews(ManualNewsPlacementType.END))
			{
				return false;
			}

			return true;
		}

		private void OnCloseRewardDialog(object eventData)
		{
			CloseIapDialog();
		}
	}
}
