/*
 * Settings ids: the two links, the Game Center connection, the user-id toggle and Cell.
 */
using Renrebex.Logic;
using Renrebex.UI;

namespace Renrebex.MessageEvents
{
	public class Settings
	{
		public const int RenrebexLink = 318693570;

		public const int OthersLink = 363262825;

		public const int ConnectToGameCenter = 336680416;

		public const int ToggleUserId = 1979592998;

		public const int Cell = 149020622;
	}
}
