/*
 * Close, refill-lives and restart message-event ids for the no-lives screen.
 */
using Renrebex.Logic;
using Renrebex.UI;

namespace Renrebex.MessageEvents
{
	public class NoLives
	{
		public const int Close = -757311953;

		public const int RefillLives = 1093726056;

		public const int Restart = -1696340858;
	}
}
