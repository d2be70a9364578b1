// Stands in for the maker framework's manual news (Renrebex.Promo.News.Manual): there is never a
// manual news item to show.
using System;

namespace Renrebex.Promo.News.Manual
{
	/// <summary>
	/// Where manual news may open; the member name is the placement id.
	/// </summary>
	public enum ManualNewsPlacementType
	{
		DEFAULT,
		PAUSE,
		END
	}

	public class ManualNewsManager
	{
		public event Action OnNewsClosedAction;

		public ManualNewsManager (NewsPlugin plugin)
		{
			plugin.OnNewsClosed += auto => {
				if (!auto && OnNewsClosedAction != null) {
					OnNewsClosedAction ();
				}
			};
		}

		public bool CanOpenManualNews (ManualNewsPlacementType placement)
		{
			return false;
		}
	}
}
