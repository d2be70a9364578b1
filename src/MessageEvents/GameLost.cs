/*
 * Close and Restart message-event ids for the game-lost screen.
 */
using Renrebex.Logic;
using Renrebex.UI;

namespace Renrebex.MessageEvents
{
	public class GameLost
	{
		public const int Close = -820986657;

		public const int Restart = 1536778038;
	}
}
