/*
 * Pooled holder pairing a RavenSequence with the SequenceType that selects its pool.
 */
using Renrebex;
using Renrebex.Logic;
using Starlite.Raven;

namespace Renrebex.ColorSwitch.Pool
{
	public class RavenSequenceHolder : CSPoolObject
	{
		public SequenceType SequenceType;
		public RavenSequence Sequence;

		public RavenSequenceHolder()
		{
		}
	}
}
