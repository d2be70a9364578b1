// Stands in for the maker framework's Renrebex.Purchase and the app store behind it: a purchase
// answers unpaid unless a test approved that product first.
using System;
using System.Collections.Generic;
using Renrebex.Common;
using Renrebex.Grid.Iap;
using SimpleJSON;

namespace Renrebex.Purchase
{
	public class IapPack
	{
		public string Id { get; private set; }

		/// <summary>
		/// True for app store products (bought with money), false for packs paid in game currency.
		/// </summary>
		public bool StoreProduct { get; private set; }

		/// <summary>
		/// The currency the pack gives, or null.
		/// </summary>
		public string CurrencyId { get; private set; }

		public IapPack (string id, bool storeProduct, bool purchasable, string currencyId)
		{
			Id = id;
			StoreProduct = storeProduct;
			CurrencyId = currencyId;
		}
	}

	/// <summary>
	/// An app store product as the store lists it.
	/// </summary>
	public class StorePack
	{
		public string FormattedPrice { get; private set; }

		public StorePack (string formattedPrice)
		{
			FormattedPrice = formattedPrice;
		}
	}

	/// <summary>
	/// A pack with what the grid and the store say about it.
	/// </summary>
	public class PurchasePack
	{
		public IapPack IapPack { get; private set; }

		public GridIapPack GridPack { get; private set; }

		public StorePack StorePack { get; private set; }

		public PurchasePack (IapPack iapPack, GridIapPack gridPack, StorePack storePack)
		{
			IapPack = iapPack;
			GridPack = gridPack;
			StorePack = storePack;
		}
	}

	public abstract class AbstractPurchaseManager
	{
		readonly List<string> ApprovedProductIds = new List<string> ();

		JSONNode StoreProducts;

		public GridIapPackManager GridIapPackManager { get; set; }

		/// <summary>
		/// The bundle to offer after the previous one (null for the first); the same pack when
		/// there is no further bundle.
		/// </summary>
		public abstract IapPack DetermineNextBundle (IapPack previous);

		/// <summary>
		/// Lets the next store purchase of the product be paid (for tests).
		/// </summary>
		public void ApprovePayment (string productId)
		{
			ApprovedProductIds.Add (productId);
		}

		/// <summary>
		/// The store's listing of the product (from data/store.json), or null when it has none or
		/// the network is off.
		/// </summary>
		public StorePack GetStorePack (string productId)
		{
			if (!AppPlugin.IsNetworkAvailable) {
				return null;
			}
			StoreProducts = StoreProducts ?? JSONNode.Parse (DataFolder.ReadText ("store.json"))["products"];
			for (int i = 0; i < StoreProducts.Count; i++) {
				if (StoreProducts[i]["id"].Value == productId) {
					return new StorePack (StoreProducts[i]["price"].Value);
				}
			}
			return null;
		}

		/// <summary>
		/// Asks the store to buy the pack; the callback gets true when it was paid.
		/// </summary>
		public void Purchase (PurchasePack pack, Action<PurchasePack, bool> onResult)
		{
			onResult (pack, ApprovedProductIds.Remove (pack.IapPack.Id));
		}
	}
}
