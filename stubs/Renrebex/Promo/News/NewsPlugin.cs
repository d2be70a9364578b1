// Stands in for the maker framework's news plugin (Renrebex.Promo.News): it has no news to show,
// so a news view that is asked to open closes at once.
using System;

namespace Renrebex.Promo.News
{
	public class NewsPlugin
	{
		/// <summary>
		/// Raised when a news view closes; true for auto news.
		/// </summary>
		public event Action<bool> OnNewsClosed;

		/// <summary>
		/// Auto news is never being fetched and never waits to be shown.
		/// </summary>
		public bool IsAutoNewsPending {
			get { return false; }
		}

		public bool IsAutoNewsReady {
			get { return false; }
		}

		public void OpenManualNews ()
		{
			Close (false);
		}

		public void OpenManualNewsOnPlacement (string placement)
		{
			Close (false);
		}

		public void OpenAutoNews ()
		{
			Close (true);
		}

		/// <summary>
		/// No news view stays open, so there is nothing to close.
		/// </summary>
		public void OnBackPressed ()
		{
		}

		void Close (bool auto)
		{
			if (OnNewsClosed != null) {
				OnNewsClosed (auto);
			}
		}
	}
}
