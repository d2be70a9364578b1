using System;
using System.Collections.Generic;
using Renrebex.ColorSwitch.GameLogic;
using Renrebex.ColorSwitch.Rewards;
using Renrebex.ColorSwitch.States;
using Renrebex.Grid.Iap;
using Renrebex.Logic;
using Renrebex.Purchase;

namespace Renrebex.ColorSwitch.Purchasing
{
	/// <summary>
	/// Reads prices and contents of packs from the grid, builds the packs that can be sold, and
	/// buys them with coins or through the store.
	/// </summary>
	public class CsPurchaseHelper
	{
		private const string CoinsCurrencyId = "gc";

		private static readonly IapPack[] CoinIapPacks = new IapPack[] {IapPacks.AFewCoins, IapPacks.AFewCoinsCheaper, IapPacks.CoinPurse, IapPacks.PartyPurse, IapPacks.Bag, IapPacks.ShoppingBag, IapPacks.Suitcase};

		private const string LivesCurrencyId = "life";

		/// <summary>
		/// The currencies a pack can give besides lives.
		/// </summary>
		private static readonly string[] GrantedCurrencyIds = new string[] {CoinsCurrencyId, CsProductIds.Booster1, CsProductIds.Booster2, CsProductIds.Booster3, CsProductIds.PowerUp2, CsProductIds.PowerUp3};

		public AbstractPurchaseManager PurchaseManager { private get; set; }
		public CSCurrencyManager CurrencyManager { private get; set; }
		public MainGameLogic MainGameLogic { private get; set; }
		public GridIapPackManager GridIapPackManager { private get; set; }
		public RewardDataQueue RewardDataQueue { private get; set; }

		#region Pack contents

		public static int GetPriceInCoins(GridIapPack pack)
		{
			return pack.GetPrice(CoinsCurrencyId);
		}

		/// <summary>
		/// How much of its own currency the pack gives (coins, or lives for the refill).
		/// </summary>
		public static int GetCurrencyAmount(PurchasePack pack)
		{
			return GetCurrencyAmount(pack.IapPack, pack.GridPack);
		}

		public static int GetCurrencyAmount(IapPack iapPack, GridIapPack gridPack)
		{
			return gridPack.GetAmount(iapPack.CurrencyId);
		}

		public static TimeSpan GetDuration(GridIapPack pack)
		{
			return pack.Duration;
		}

		public static TimeSpan GetUnlimitedLivesDuration(GridIapPack pack)
		{
			return GetDuration(pack);
		}

		public static int GetTwoDirectionalBoosterAmount(GridIapPack pack)
		{
			return pack.GetAmount(CsProductIds.Booster1);
		}

		public static int GetCrossRemoverBoosterAmount(GridIapPack pack)
		{
			return pack.GetAmount(CsProductIds.Booster2);
		}

		public static int GetRainbowBoosterAmount(GridIapPack pack)
		{
			return pack.GetAmount(CsProductIds.Booster3);
		}

		public static int GetColorRemoverPowerUpAmount(GridIapPack pack)
		{
			return pack.GetAmount(CsProductIds.PowerUp2);
		}

		public static int GetBlockRemoverPowerUpAmount(GridIapPack pack)
		{
			return pack.GetAmount(CsProductIds.PowerUp3);
		}

		#endregion

		/// <summary>
		/// The coin packs that can be sold; empty when the grid or the store has none of them.
		/// </summary>
		public List<PurchasePack> CoinPacks
		{
			get
			{
				List<PurchasePack> packs = new List<PurchasePack>(CoinIapPacks.Length);
				foreach (IapPack iapPack in CoinIapPacks)
				{
					PurchasePack pack = CreateValidPurchasePack(iapPack);
					if (pack != null)
					{
						packs.Add(pack);
					}
				}
				return packs;
			}
		}

		/// <summary>
		/// Null when the grid has no such pack, or when a store product is not listed by the store.
		/// </summary>
		public PurchasePack CreateValidPurchasePack(IapPack iapPack)
		{
			GridIapPack gridPack = GridIapPackManager.GetPack(iapPack.Id);
			if (gridPack == null)
			{
				return null;
			}
			StorePack storePack = null;
			if (iapPack.StoreProduct)
			{
				storePack = PurchaseManager.GetStorePack(iapPack.Id);
				if (storePack == null)
				{
					return null;
				}
			}
			return new PurchasePack(iapPack, gridPack, storePack);
		}

		public PurchasePack CreateMovesPack()
		{
			return CreateValidPurchasePack(IapPacks.Moves);
		}

		public bool HasEnoughCoinsToBuyPack(PurchasePack pack)
		{
			return CSCurrencyManager.GetBalance(CoinsCurrencyId) >= GetPriceInCoins(pack.GridPack);
		}

		/// <summary>
		/// A pack priced in coins takes its price at once and gives its contents. A store product
		/// goes to the store; only a paid one gives its contents, queues its reward and posts
		/// IAP_SUCCESS.
		/// </summary>
		public void ProcessPurchase(PurchasePack pack)
		{
			if (pack.IapPack.StoreProduct)
			{
				PurchaseManager.Purchase(pack, OnStorePurchaseResult);
				return;
			}
			CurrencyManager.TakeCurrency(CoinsCurrencyId, GetPriceInCoins(pack.GridPack), "purchase", pack.IapPack.Id);
			GivePackContents(pack);
		}

		private void OnStorePurchaseResult(PurchasePack pack, bool paid)
		{
			if (paid)
			{
				GivePackContents(pack);
				RewardDataQueue.Enqueue(new IapRewardData(pack.IapPack, GetCurrencyAmount(pack)));
				Manager<MessageEventManager>.Instance.Post(MessageId.IAP_SUCCESS, 0);
			}
		}

		/// <summary>
		/// Lives go to the main game logic (up to the maximum), a duration makes lives unlimited
		/// for that long, and every other currency of the pack goes to the currency manager.
		/// </summary>
		private void GivePackContents(PurchasePack pack)
		{
			int lives = pack.GridPack.GetAmount(LivesCurrencyId);
			if (lives > 0)
			{
				MainGameLogic.AddLives(lives);
			}
			foreach (string currencyId in GrantedCurrencyIds)
			{
				int amount = pack.GridPack.GetAmount(currencyId);
				if (amount > 0)
				{
					CurrencyManager.GotFreeCurrency(currencyId, amount, "purchase", pack.IapPack.Id);
				}
			}
			if (GetDuration(pack.GridPack) > TimeSpan.Zero)
			{
				MainGameLogic.ActivateUnlimitedLives(GetDuration(pack.GridPack));
			}
		}
	}
}
