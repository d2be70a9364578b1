/*
 * Message-event ids for the purchase screen: close, back, exiting the screen, and buying a bundle.
 */
using Renrebex.Logic;
using Renrebex.UI;

namespace Renrebex.MessageEvents
{
	public class Iap
	{
		public const int Close = 480659265;

		public const int Back = 1816579710;
		public const int ExitingScreen = 919997401;
		public const int BuyBundle = 383433585;
	}
}
