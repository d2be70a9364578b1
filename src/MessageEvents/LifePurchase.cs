/*
 * Holds the single Buy message-event id for purchasing lives.
 */
using Renrebex.Logic;
using Renrebex.UI;

namespace Renrebex.MessageEvents
{
	public class LifePurchase
	{
		public const int Buy = -2044023404;
	}
}
