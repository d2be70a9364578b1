/*
 * Shared message-event ids for the select-all, confirm and buy actions.
 */
using Renrebex.Logic;
using Renrebex.UI;

namespace Renrebex.MessageEvents
{
	public class Common
	{
		public const int SelectAll = -210107423;

		public const int Confirm = -2090887524;

		public const int Buy = -1118143390;
	}
}
