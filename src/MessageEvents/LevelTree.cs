/*
 * Message-event ids for the level tree: menu, close, vote, energy, coins, roulette, previous,
 * next, play level, gamewall, messages and hiding Angela.
 */
using Renrebex.Logic;
using Renrebex.UI;

namespace Renrebex.MessageEvents
{
	public class LevelTree
	{
		public const int Vote = -146129961;

		public const int Close = -252702037;

		public const int HideAngela = 1984273295;

		public const int Menu = -146407860;

		public const int Energy = 814978101;

		public const int Coins = -252618571;

		public const int Roulette = -263393951;

		public const int Previous = -1535220380;

		public const int Next = -146377760;

		public const int PlayLevel = -1410358301;

		public const int Gamewall = -2029568215;

		public const int Messages = -723539015;
	}
}
