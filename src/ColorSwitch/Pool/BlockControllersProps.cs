using System;
using Renrebex.ColorSwitch.GameLogic.Block.Controllers;

namespace Renrebex.ColorSwitch.Pool {
	/// <summary>
	/// A block prefab and how many copies its pool pre-creates.
	/// </summary>
	[Serializable]
	public class BlockControllersProps {
		public AbstractBlockController BlockPrefab;
		public int PoolSize;
	}
}
