// Stands in for the maker framework's web image cache (Renrebex.UI.WebImageManager); nothing is
// downloaded here, so there is nothing to unload.
namespace Renrebex.UI
{
	public static class WebImageManager
	{
		public static void UnloadTextures ()
		{
		}
	}
}
