/*
 * Continue and Quit message-event ids for the exit-app dialog.
 */
using Renrebex.Logic;
using Renrebex.UI;

namespace Renrebex.MessageEvents
{
	public class ExitAppDialog
	{
		public const int Continue = 1403605803;

		public const int Quit = 2041391827;
	}
}
