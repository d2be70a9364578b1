using Renrebex.Logic;
using Renrebex.Purchase;
using Renrebex.ColorSwitch.GameLogic.Board;
using Renrebex.ColorSwitch.Model;
using Renrebex.ColorSwitch.Purchasing;
using Renrebex.ColorSwitch.States.Scene;
using Renrebex.ColorSwitch.UI.Controller.Boosters;

namespace Renrebex.ColorSwitch.States.Dialogs
{
	/// <summary>
	/// Booster purchase dialog, opened with the booster button to buy for.
	/// TRIGGER_SHOW_BOOSTER_PEEK is the trigger value that opens it.
	/// </summary>
	public class BoosterPurchaseSceneStateController : StateControllerBehaviour<StateControllerUiBehaviour, SceneStatePersistentData>
	{
		public const int TRIGGER_SHOW_BOOSTER_PEEK = (int)DialogsStates.BOOSTER_PURCHASE_DIALOG;

		/// <summary>
		/// The small and then the big pack of each booster and power-up.
		/// </summary>
		private static readonly IapPack[] BoosterPacks = new IapPack[] {IapPacks.SmallTwoDirectionalBooster, IapPacks.BigTwoDirectionalBooster, IapPacks.SmallCrossRemoverBooster, IapPacks.BigCrossRemoverBooster,
			IapPacks.SmallRainbowBooster, IapPacks.BigRainbowBooster, IapPacks.SmallBlockRemoverPowerUp, IapPacks.BigBlockRemoverPowerUp, IapPacks.SmallColorRemoverPowerUp, IapPacks.BigColorRemoverPowerUp};

		private BoosterData BoosterData;
		private System.Type PreviousSceneType;

		/// <summary>
		/// userData is the booster button (a BoosterController) of the pre-game or game screen.
		/// </summary>
		protected override void OnStateEnter(System.Type previousStateType, object userData)
		{
			base.OnStateEnter(previousStateType, userData);

			BoosterData = ((BoosterController)userData).BoosterData;
			PreviousSceneType = previousStateType;
		}

		public override bool OnMessageEvent(MessageEvent msgEvent)
		{
			switch (msgEvent.EventId)
			{
				// IntData0 picks the pack: 0 the small one, 1 the big one.
				case Renrebex.MessageEvents.BoosterPurchase.Buy:
					BuyPack(msgEvent.IntData0);
					return true;
				case MessageId.BACK_BUTTON:
					Close();
					return true;
			}
			return base.OnMessageEvent(msgEvent);
		}

		/// <summary>
		/// With too few coins the shop opens and the dialog stays.
		/// </summary>
		private void BuyPack(int packIndex)
		{
			CsPurchaseHelper purchaseHelper = Manager<Main>.Instance.PurchaseHelper;
			PurchasePack pack = null;
			for (int i = 0; i < BoosterPacks.Length; i += 2)
			{
				if (BoosterPacks[i].CurrencyId == BoosterData.CurrencyId)
				{
					pack = purchaseHelper.CreateValidPurchasePack(BoosterPacks[i + packIndex]);
				}
			}

			if (purchaseHelper.HasEnoughCoinsToBuyPack(pack))
			{
				purchaseHelper.ProcessPurchase(pack);
				Close();
			}
			else
			{
				Manager<SceneStateManager>.Instance.SetParameterIntTrigger((int)SceneStatePublicProperty.IAP_DIALOG_STATE_SWITCH_EVENT, (int)DialogStateSwitchEvent.OPEN_IAP_DIALOG, new IapDialogStateController.IapDialogData(null, null));
			}
		}

		/// <summary>
		/// Goes back to the game or the pre-game screen it came from, the pre-game with the game's
		/// data; the pre-game screen then shows its content again and picks the booster if it was
		/// bought.
		/// </summary>
		private void Close()
		{
			if (PreviousSceneType == typeof(GamePlaySceneStateController))
			{
				Manager<SceneStateManager>.Instance.SetParameterIntTrigger(SceneState.Game, GameController.GoToLoadState, null);
			}
			else
			{
				Manager<SceneStateManager>.Instance.SetParameterIntTrigger(SceneState.LevelMap, (int)MainSmController.MainSmTriggerType.CustomLevel, GameManager.Instance.GameData);
			}
			Manager<MessageEventManager>.Instance.Post(Message.BOOSTER_PESCREEN_REVEAL);
			Manager<MessageEventManager>.Instance.Post(Message.BOOSTER_PESCREEN_HIDDEN);
		}
	}
}
