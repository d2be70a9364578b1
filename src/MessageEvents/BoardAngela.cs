/*
 * Message-event ids for BoardAngela's Blink and Action events.
 */
using Renrebex.Logic;
using Renrebex.UI;

namespace Renrebex.MessageEvents
{
	public class BoardAngela
	{
		public const int Blink = 1330644691;

		public const int Action = -1736305249;
	}
}
