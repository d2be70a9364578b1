/*
 * Holds the single OnSequenceEnd message-event id, grouped under Beautiful.
 */
using Renrebex.Logic;
using Renrebex.UI;

namespace Renrebex.MessageEvents
{
	public class Beautiful
	{
		public const int OnSequenceEnd = 1599245757;
	}
}
