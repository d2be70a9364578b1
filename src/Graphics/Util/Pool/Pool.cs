using System.Collections.Generic;

namespace Renrebex.Graphics.Util.Pool
{
    /// <summary>
    /// The copies of one prefab that the pool manager made, in or out of the pool.
    /// </summary>
    internal class Pool
    {
        public Pool(PoolObject prefab, bool keepOnSceneChange)
        {
            Prefab = prefab;
            KeepOnSceneChange = keepOnSceneChange;
            Objects = new List<PoolObject>();
        }

        public PoolObject Prefab { get; private set; }

        /// <summary>
        /// The copies stay when the scene changes.
        /// </summary>
        public bool KeepOnSceneChange { get; private set; }

        public List<PoolObject> Objects { get; private set; }
    }
}
