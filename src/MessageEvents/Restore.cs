/*
 * Message-event ids for the restore prompt: Yes, No, Continue and RestoreState.
 */
using Renrebex.UI;
using Renrebex.Logic;

namespace Renrebex.MessageEvents
{
	public class Restore
	{
		public const int Yes = 1996700582;

		public const int No = 618598690;

		public const int RestoreState = 1417636036;

		public const int Continue = 1572758344;
	}
}
