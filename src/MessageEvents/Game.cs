/*
 * Message-event ids for gameplay: play, quit, menu, restart, close, dialog and ask-for-lives
 * closing, power bar and power-ups, and move and booster resolution. Because these are const,
 * their values are copied into calling code at compile time.
 */
using Renrebex.Logic;
using Renrebex.UI;

namespace Renrebex.MessageEvents
{
	public class Game
	{
		public const int Play = -1335243983;

		public const int Quit = -1335205300;

		public const int DialogClosed = 97232849;

		public const int Menu = -1335339684;

		public const int Restart = -970194702;

		public const int AskForLivesClosed = -567218490;

		public const int Close = 1545117083;

		public const int Powerbar = 1184338539;

		public const int DeactivatePowerUp = -1544231281;

		public const int PowerUp = 1839319395;

		public const int ResolveMovesLeft = -1069394470;

		public const int MoveReward = -2082986851;

		public const int ResolveBoosters = -550393646;
	}
}
