// Stands in for the maker framework's remote config client (Renrebex.Grid.GridManager): the
// "grid" config is served from data/grid.json in the repo.
using Renrebex.Common;
using Renrebex.Event;
using Renrebex.Grid.Iap;
using SimpleJSON;

namespace Renrebex.Grid
{
	public class GridManager
	{
		/// <summary>
		/// Grid event fired (through EventId.Grid) with the config as data each time it loads.
		/// </summary>
		public const int CONFIG_LOAD = 1;

		public EventBus EventBus { get; set; }

		public bool Ready { get; private set; }

		public JSONNode JsonData { get; private set; }

		/// <summary>
		/// Fetches the config and tells the listeners.
		/// </summary>
		public void Load ()
		{
			JsonData = JSONNode.Parse (DataFolder.ReadText ("grid.json"));
			Ready = true;
			EventBus.FireEvent (EventId.Grid (CONFIG_LOAD), JsonData);
			EventBus.FireEvent (GridEvents.iapUpdated, JsonData);
		}
	}
}
