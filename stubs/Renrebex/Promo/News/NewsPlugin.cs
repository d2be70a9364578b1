// Stands in for the maker framework's news plugin (Renrebex.Promo.News): it has no news to show;
// an opened news view stays empty until back is pressed, which closes it.
using System;

namespace Renrebex.Promo.News
{
	public class NewsPlugin
	{
		public const string AutoPlacement = "AUTO";

		/// <summary>
		/// The placement of the open news view, null while none is open.
		/// </summary>
		public string OpenPlacement { get; private set; }

		/// <summary>
		/// Raised when an open news view closes; true for auto news.
		/// </summary>
		public event Action<bool> OnNewsClosed;

		public void OpenManualNews ()
		{
			OpenPlacement = "DEFAULT";
		}

		public void OpenManualNewsOnPlacement (string placement)
		{
			OpenPlacement = placement;
		}

		public void OpenAutoNews ()
		{
			OpenPlacement = AutoPlacement;
		}

		public void OnBackPressed ()
		{
			if (OpenPlacement == null) {
				return;
			}
			bool auto = OpenPlacement == AutoPlacement;
			OpenPlacement = null;
			if (OnNewsClosed != null) {
				OnNewsClosed (auto);
			}
		}
	}
}
