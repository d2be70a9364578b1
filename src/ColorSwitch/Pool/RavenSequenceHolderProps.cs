using System;

namespace Renrebex.ColorSwitch.Pool {
	/// <summary>
	/// A sequence prefab and how many copies its pool pre-creates.
	/// </summary>
	[Serializable]
	public class RavenSequenceHolderProps {
		public RavenSequenceHolder SequencePrefab;
		public int PoolSize;
	}
}
