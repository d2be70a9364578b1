// Stands in for the maker framework's auto news bookkeeping (Renrebex.Promo.News.Auto): counts how
// often auto news was opened.
namespace Renrebex.Promo.News.Auto
{
	public class AutoNewsInteraction
	{
		public int OpenedCount { get; private set; }

		public void Opened ()
		{
			OpenedCount++;
		}
	}
}
