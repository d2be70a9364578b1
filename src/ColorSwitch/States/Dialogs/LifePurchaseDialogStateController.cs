using Renrebex.Logic;
using Renrebex.ColorSwitch.GameLogic;
using Renrebex.ColorSwitch.Purchasing;
using Renrebex.Purchase;
using Renrebex.Util;
using System;
using Renrebex.ColorSwitch.States.Scene;
using Renrebex.Common;

namespace Renrebex.ColorSwitch.States.Dialogs
{
	public class LifePurchaseDialogStateController : StateControllerBehaviour<LifePurchaseDialogStateUiController, SceneStatePersistentData>
	{
		public enum LifePurchaseOption
		{
			Refill,
			Unlimited6h
		}

		private LifePurchaseDialogStateData LifePurchaseDialogData;
		private IapDialogStateController.IapDialogData IapData;
		private MessageEvent LastMessageEvent;

		private MainGameLogic GameLogic;
		private CsPurchaseHelper PurchaseHelper;

		protected override void OnStateEnter(Type previousStateType, object userData)
		{
			// In case it is Inactive
			UiController.SetContentVisibility(true);

			base.OnStateEnter(previousStateType, userData);

			GameLogic = Manager<Main>.Instance.MainGameLogic;
			PurchaseHelper = Manager<Main>.Instance.PurchaseHelper;

			// This must run before the price reads below, because they use LifePurchaseDialogData.
			TryToGetData(userData);

			// Options are indexed by enum value (Refill = 0, Unlimited6h = 1), so
			// LifePurchaseOptions needs both entries in that order.
			int refillPrice = CsPurchaseHelper.GetPriceInCoins(LifePurchaseDialogData.LifePurchaseOptions[(int)LifePurchaseOption.Refill].PurchasePack.GridPack);
			int refillAmount = CsPurchaseHelper.GetCurrencyAmount(LifePurchaseDialogData.LifePurchaseOptions[(int)LifePurchaseOption.Refill].PurchasePack);
			// Makes sure received amount of lives doesn't exceedd max
			refillAmount = Math.Min(refillAmount, GameLogic.MaxLives);
			int unlimitedRefillPrice = CsPurchaseHelper.GetPriceInCoins(LifePurchaseDialogData.LifePurchaseOptions[(int)LifePurchaseOption.Unlimited6h].PurchasePack.GridPack);
			TimeSpan unlimitedDuration = CsPurchaseHelper.GetDuration(LifePurchaseDialogData.LifePurchaseOptions[(int)LifePurchaseOption.Unlimited6h].PurchasePack.GridPack);

			UiController.SetLivesAndPrices(refillPrice, refillAmount, unlimitedRefillPrice, unlimitedDuration);

			// This call is made once directly so the Facebook UI matches the current login state
			// before any event arrives.
			OnSocialLoginChange(null);
			Manager<Main>.Instance.EventBus.AddListener((int)EventName.ON_LOGIN_STATE_CHANGE, OnSocialLoginChange);
			// Make the Ask Friend UI disappear if we changed to the No Internet grid
			// Only the Ask Friend UI will disappear, the Not Enough Life will appear because
			// when we click it, it posts the IAP_FAILED_NO_INTERNET event, that does exactly that
			// (opens a notification dialog) 
			Manager<Main>.Instance.EventBus.AddListener((int)EventName.IAP_REFRESH_STATE, OnSocialLoginChange);
		}

		protected override void OnStateExit(Type nextStateType)
		{
			base.OnStateExit(nextStateType);

			// Skip-to-next is posted only when there is no next state type.
			if (nextStateType == null)
			{
				// Skip to next Dialog message event
				Manager<MessageEventManager>.Instance.Post(MessageEventIds.DIALOG_STATE_SKIP_TO_NEXT, 0);
			}

			UiController.StopUpdatingEnergyText();
			UiController.UiSequence.e_OnEndDelegate = null;

			Manager<Main>.Instance.EventBus.RemoveListener((int)EventName.ON_LOGIN_STATE_CHANGE, OnSocialLoginChange);
			Manager<Main>.Instance.EventBus.RemoveListener((int)EventName.IAP_REFRESH_STATE, OnSocialLoginChange);
		}

		public override bool OnMessageEvent(MessageEvent msgEvent)
		{
			// Kept so TryToPurchaseLifeWithPrice can hand the triggering event to the IAP dialog,
			// which can replay it.
			LastMessageEvent = msgEvent;

			switch (msgEvent.EventId)
			{
			// Back button/event pressed
			case MessageEventIds.BACK_BUTTON_PRESS:
			case MessageEventIds.NO_INTERNET_DIALOG_CLOSE:
				{
					Manager<SceneStateManager>.Instance.SetParameterIntTrigger((int)SceneStatePublicProperty.DIALOG_STATE_SWITCH_EVENT, (int)DialogStateSwitchEvent.EXIT, null);

					// The EXIT trigger is already set. This only adds the end-game switch when the
					// master state is GameLostSceneStateController.
					SceneStateBehaviour state = Manager<SceneStateManager>.Instance.GetActiveStateBehaviour((int)SceneStatePublicProperty.SCENE_MASTER_STATE_TYPE);
					// If this was launched from game play not from the purchase button, we want to 
					// change the state to the end of the game
					if (state != null && state.GetType() == typeof(GameLostSceneStateController))
					{
						Manager<SceneStateManager>.Instance.SetParameterIntTrigger((int)ScenePublicProperty.STATE_SWITCH_EVENT, (int)SceneStateSwitchEvent.IAP_DIALOG_CLOSE_TO_END_GAME, null);
					}

					return true;
				}
			case MessageEventIds.LIFE_PURCHASE_OPTION_SELECTED:
				{
					// IntData0 is cast without a check. Values other than 0 or 1 match no branch
					// in ProcessLifePurchase, so nothing is bought.
					LifePurchaseDialogStateController.LifePurchaseOption purchaseOption = (LifePurchaseDialogStateController.LifePurchaseOption)msgEvent.IntData0;
					ProcessLifePurchase(purchaseOption);
					return true;
				}
			case MessageEventIds.IAP_OPEN_LIFE_DIALOG:
				{
					// We got here from another dialog, with different data, retry to register the data 
					TryToGetData(msgEvent.ObjectData1);
					return true;
				}
				// Ask Friends Button clicked
			case MessageEventIds.SOCIAL_INVITE:
				{
					if (!OpenNoConnectionDialogIfNeeded())
					{
						// Not enough internet
						return true;
					}
					// In case we click multiple times before the status changed
					if (UiController.IsLifePurchaseAnimating)
					{
						return true;
					}

					// Play hand opening sequence
					UiController.UiSequence.e_OnEndDelegate = sequence => InviteFriendsAndCloseDialog();
					Manager<SceneStateManager>.Instance.SetParameterIntTrigger((int)SceneStatePublicProperty.DIALOG_UI_PARAMETER_1, (int)DialogUiSequenceEvent.CHANGE_TO_FRIENDS_INVITE, null);
					UiController.SetContentVisibility(false);
					// The Dialog gets exited only when we finish the invite process
					// because if we exit it while the sequence is playing it will 
					// cut the connection to the main game logic behaviour since the
					// dialog can only be shown in these states
					
					// The dialog will be closed once the hand shake sequence will end or when the invite process will fail 
					return true;
				}
			case MessageEventIds.SOCIAL_CONNECT:
				{
					if (!OpenNoConnectionDialogIfNeeded())
					{
						// Not enough internet
						return true;
					}

					Manager<Main>.Instance.FacebookHelper.LogIn();
					return true;
				}
			case MessageEventIds.IAP_REFRESH_STATE:
				{
					UiController.SetContentVisibility(true);
					return true;
				}
			}

			return base.OnMessageEvent(msgEvent);
		}

		private void ProcessLifePurchase(LifePurchaseDialogStateController.LifePurchaseOption lifePurchaseOption)
		{
			// Check if already max lives
			if (lifePurchaseOption == LifePurchaseOption.Refill && GameLogic.HasMaxLives == false)
			{
				int oldNumLives = GameLogic.Lives;

				// Energy text updates and the Ask Friends button stay off after a successful
				// purchase. They are re-enabled only when the purchase fails.
				UiController.StopUpdatingEnergyText();
				if (TryToPurchaseLifeWithPrice(LifePurchaseDialogData.LifePurchaseOptions[(int)LifePurchaseOption.Refill].PurchasePack))
				{
					// For example, 2 lives before and 5 after gives livesRefilled 3.
					int livesRefilled = GameLogic.Lives - oldNumLives;
					LifePurchaseDialogData.Lives += livesRefilled;
					
					UiController.OnLifePurchased(LifePurchaseOption.Refill, oldNumLives);
				}
				else
				{
					UiController.StartUpdatingEnergyText();
				}
			}

			// Check if unlimited allready actiwated
			if (lifePurchaseOption == LifePurchaseOption.Unlimited6h
				&& GameLogic.IsUnlimitedLivesActivated == false)
			{

				UiController.StopUpdatingEnergyText();
				if (TryToPurchaseLifeWithPrice(LifePurchaseDialogData.LifePurchaseOptions[(int)LifePurchaseOption.Unlimited6h].PurchasePack))
				{
					UiController.OnLifePurchased(LifePurchaseOption.Unlimited6h);
				}
				else
				{
					UiController.StartUpdatingEnergyText();
				}
			}
		}

		/// <summary>
		/// userData must be either a LifePurchaseDialogStateData or an IapDialogData wrapping one.
		/// Anything else fails at the cast.
		/// </summary>
		private void TryToGetData(object userData)
		{
			// Try to get the actual values, this code is very annoying, we should have used pointers
			LifePurchaseDialogData = userData as LifePurchaseDialogStateData;
			if (LifePurchaseDialogData == null)
			{
				// We came from Iap dialog jump, register it. Better solution fo this would be passing references
				IapData = (IapDialogStateController.IapDialogData)userData;
				// Get the actual data
				LifePurchaseDialogData = IapData.Data as LifePurchaseDialogStateData;
				// Make sure we don't use the same message events when this state exits
				OnMessageEvent(IapData.TriggerMessageEvent);
			}
		}

		private bool TryToPurchaseLifeWithPrice(PurchasePack pack)
		{
			// The purchase goes through only when the coins cover the pack. Otherwise the method
			// returns false and may open the IAP dialog.
			if (PurchaseHelper.HasEnoughCoinsToBuyPack(pack))
			{
				PurchaseHelper.ProcessPurchase(pack);
				return true;
			}

			// Only touch this when it is not pointing to the same data (which happens when we are in game and the state does not refresh each time)
			// Bad, but whatever
			if (IapData.Data == null)
			{
				// The wrapper carries this dialog's data and the last event, so returning from the
				// shop can re-run the selection.
				IapDialogStateController.IapDialogData iapDialogData = new IapDialogStateController.IapDialogData(LifePurchaseDialogData, LastMessageEvent);
				Manager<SceneStateManager>.Instance.SetParameterIntTrigger((int)SceneStatePublicProperty.IAP_DIALOG_STATE_SWITCH_EVENT, (int)DialogStateSwitchEvent.OPEN_IAP_DIALOG, iapDialogData);
			}
			IapData.Data = null;
			return false;
		}

		#region Ui Events

		public void CloseDialogAnimatedFromRestart()
		{
			// Restart level on next level play event
			Manager<MessageEventManager>.Instance.PostNow(MessageEventIds.RESET_LEVEL, 0);

			// RESET_LEVEL is posted immediately, before the exit trigger is set.
			CloseDialogAnimated();
		}

		public void CloseDialogAnimated()
		{
			// Uses Transition since it is inside a dialog, so if we use instant
			// it will instant close the dialog and not only the life dialog
			UiController.ExitSequenceMode = StateSequencerUiBehaviour.SequenceMode.Transition;
			Manager<SceneStateManager>.Instance.SetParameterIntTrigger((int)SceneStatePublicProperty.DIALOG_STATE_SWITCH_EVENT, (int)DialogStateSwitchEvent.EXIT, null);
		}

		/// <summary>
		/// The end of the hand opening sequence: the friends invite runs, and the dialog closes
		/// whether the invite is sent or fails.
		/// </summary>
		public void InviteFriendsAndCloseDialog()
		{
			Manager<Main>.Instance.SocialNetwork.SocialHelper.InviteFriends();
			CloseDialogAnimated();
		}

		private bool OpenNoConnectionDialogIfNeeded()
		{
			bool isNetworkAvailable = AppPlugin.IsNetworkAvailable;
			if (!isNetworkAvailable)
			{
				NotificationDialogStateData noConnectionDialogState = new NotificationDialogStateData(NotificationDialogStateData.NotificationDialogType.NoInternetConnection, this);
				Manager<SceneStateManager>.Instance.SetParameterIntTrigger((int)SceneStatePublicProperty.NOTIFICATION_DIALOG_STATE_SWITCH_EVENT, (int)DialogStateSwitchEvent.OPEN_NOTIFICATION_DIALOG, noConnectionDialogState);
			}

			return isNetworkAvailable;
		}

		#endregion

		#region Facebook stuff

		// BIG HACK - WE SHOULD NOT USE 2 dialogs for the samething.... for now this stays like this since the
		// game is sending us the fb and internet just when the dialog opens, should cache value outside the dialog
		private void RefreshFacebookUi()
		{
			bool connectedToFb = Manager<Main>.Instance.SocialNetwork.SocialHelper.LoggedIn;
			bool facebookAvailable = Manager<Main>.Instance.SocialNetwork.SocialHelper.Available;

			// The level tree layout is used only when the dialog came from
			// LevelTreeSceneStateController. Any other origin gets the game board layout.
			UiController.SetUi(LifePurchaseDialogData.OriginSceneType == typeof(LevelTreeSceneStateController), connectedToFb, facebookAvailable);
		}

		private void OnSocialLoginChange(System.Object eventData)
		{
			RefreshFacebookUi();
		}

		#endregion
	}
}
