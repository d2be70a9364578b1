/*
 * Holds the single message-event id NextBucket, grouped under Devel.
 */
using Renrebex.Logic;
using Renrebex.UI;

namespace Renrebex.MessageEvents
{
	public class Devel
	{
		public const int NextBucket = 933907312;
	}
}
