// Stands in for the maker framework's Renrebex.Grid.Iap: the in-app packs of the grid config
// (its "iaps" array), with their prices, contents and durations.
using System;
using SimpleJSON;

namespace Renrebex.Grid.Iap
{
	public static class GridEvents
	{
		/// <summary>
		/// Event bus id fired when the grid's packs change.
		/// </summary>
		public const int iapUpdated = 0x47520002;
	}

	public class GridIapPack
	{
		readonly JSONNode Data;

		public GridIapPack (JSONNode data)
		{
			Data = data;
		}

		/// <summary>
		/// The price in the given currency, 0 when the pack costs none of it.
		/// </summary>
		public int GetPrice (string currencyId)
		{
			return Data["price"][currencyId].AsInt;
		}

		/// <summary>
		/// How much of the given currency (or item) the pack gives.
		/// </summary>
		public int GetAmount (string currencyId)
		{
			return Data["items"][currencyId].AsInt;
		}

		public TimeSpan Duration {
			get { return TimeSpan.FromSeconds (Data["duration"].AsInt); }
		}
	}

	public class GridIapPackManager
	{
		public GridManager GridManager { get; set; }

		public bool Ready {
			get { return GridManager.Ready; }
		}

		/// <summary>
		/// The pack with the id, or null when the grid has none.
		/// </summary>
		public GridIapPack GetPack (string id)
		{
			JSONNode packs = Ready ? GridManager.JsonData["iaps"] : null;
			for (int i = 0; packs != null && i < packs.Count; i++) {
				if (packs[i]["id"].Value == id) {
					return new GridIapPack (packs[i]);
				}
			}
			return null;
		}
	}
}
