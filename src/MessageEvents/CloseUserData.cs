/*
 * Back and Exit message-event ids, grouped under CloseUserData.
 */
using Renrebex.Logic;

namespace Renrebex.MessageEvents
{
	public class CloseUserData
	{
		public const int Back = 1316216265;

		public const int Exit = 1316327936;
	}
}
