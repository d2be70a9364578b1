// Stands in for the maker framework's native app plugin (Renrebex.Common.AppPlugin): network
// availability is a setting, off by default; going to the background is only recorded.
namespace Renrebex.Common
{
	public static class AppPlugin
	{
		public static bool IsNetworkAvailable { get; set; }

		public static string AppVersion {
			get { return typeof (AppPlugin).Assembly.GetName ().Version.ToString (3); }
		}

		public static string Platform {
			get { return "standalone"; }
		}

		/// <summary>
		/// True once the app was sent to the background.
		/// </summary>
		public static bool IsInBackground { get; set; }

		public static void GoToBackground ()
		{
			IsInBackground = true;
		}
	}
}
