using System.Collections.Generic;

namespace Renrebex.Graphics.Util.Pool
{
    /// <summary>
    /// The copies of one prefab that the pool manager made, in or out of the pool.
    /// </summary>
    internal class Pool
    {
        public Pool(PoolObject prefab)
        {
            Prefab = prefab;
            Objects = new List<PoolObject>();
        }

        public PoolObject Prefab { get; private set; }

        public List<PoolObject> Objects { get; private set; }
    }
}
