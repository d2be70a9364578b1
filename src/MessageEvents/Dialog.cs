/*
 * Message-event ids shared by dialogs: OK, close, back, restart, continue playing, and the
 * rate-now, rate-later and don't-like-game choices.
 */
using Renrebex.Logic;
using Renrebex.UI;

namespace Renrebex.MessageEvents
{
	public class Dialog
	{
		public const int OK = -950241309;

		public const int Close = -519377295;

		public const int ContinueToPlay = -1821540483;

		public const int DontLikeGame = -1578805183;

		public const int RateLater = -1797603963;

		public const int RateNow = -788459505;

		public const int Restart = -674401208;

		public const int Back = 1645773134;
	}
}
