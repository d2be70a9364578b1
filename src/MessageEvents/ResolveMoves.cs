/*
 * Holds the single Skip message-event id, grouped under ResolveMoves.
 */
using Renrebex.Logic;
using Renrebex.UI;

namespace Renrebex.MessageEvents
{
	public class ResolveMoves
	{
		public const int Skip = 1450343352;
	}
}
