// Stands in for the maker framework's app update check (Renrebex.Common.CanOpenDialogManager):
// there is never a newer version to announce.
namespace Renrebex.Common
{
	public static class CanOpenDialogManager
	{
		public static bool CanOpenUpdateBanner ()
		{
			return false;
		}
	}
}
