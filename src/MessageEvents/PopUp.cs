/*
 * Pop-up ids. Both pop-up scene controllers match Back and Close in OnMessageEvent.
 */
using Renrebex.Logic;
using Renrebex.UI;

namespace Renrebex.MessageEvents
{
	public class PopUp
	{
		public const int Back = 1701402762;

		public const int Close = 1205141173;

		public const int Confirm = -1415918531;
	}
}
