/*
 * Male, Female and None choice ids for the gender gate.
 */
using Renrebex.Logic;
using Renrebex.UI;

namespace Renrebex.MessageEvents
{
	public class GenderGate
	{
		public const int Male = 800011024;

		public const int Female = -185232497;

		public const int None = 800054331;
	}
}
