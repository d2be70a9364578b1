/*
 * Holds the single SpinIt message-event id, grouped under WatchVideo.
 */
using Renrebex.Logic;
using Renrebex.UI;

namespace Renrebex.MessageEvents
{
	public class WatchVideo
	{
		public const int SpinIt = -1082434672;
	}
}
