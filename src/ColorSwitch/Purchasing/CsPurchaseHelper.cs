using System;
using System.Collections.Generic;
using Renrebex.Grid.Iap;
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

		public AbstractPurchaseManager PurchaseManager { private get; set; }
		public GridIapPackManager GridIapPackManager { private get; set; }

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

		public void ProcessPurchase(PurchasePack pack)
		{
			throw new NotImplementedException("issue 5");
		}
	}
}
