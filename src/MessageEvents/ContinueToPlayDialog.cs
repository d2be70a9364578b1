/*
 * Continue and Quit message-event ids for the continue-to-play dialog.
 */
using Renrebex.Logic;
using Renrebex.UI;

namespace Renrebex.MessageEvents
{
	public class ContinueToPlayDialog
	{
		public const int Continue = 878776024;

		public const int Quit = -87571200;
	}
}
