// Stands in for the maker framework's social service ids (Renrebex.Social.Service.Fb.FbMessages).
namespace Renrebex.Social.Service.Fb
{
	public static class FbMessages
	{
		/// <summary>
		/// Message id of a login button.
		/// </summary>
		public const int FB_LOG_IN_REQUEST = 0x46420001;

		/// <summary>
		/// Event bus id fired when the social service has started.
		/// </summary>
		public const int INITIALIZED = 0x46420002;
	}
}
