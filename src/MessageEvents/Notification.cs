/*
 * Close and Back message-event ids, grouped under Notification.
 */
using Renrebex.Logic;
using Renrebex.UI;

namespace Renrebex.MessageEvents
{
	public class Notification
	{
		public const int Close = -1062773804;

		public const int Back = -1973986421;
	}
}
