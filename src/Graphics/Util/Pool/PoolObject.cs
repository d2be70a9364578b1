/*
 * Base class for pooled scene objects. The pool records each object's group, index and in-pool
 * flag in the internal properties, and the index also serves as the unique-object index. The empty
 * virtual hooks let subclasses react to init, pop and push.
 */
using UnityEngine;
using Renrebex.Graphics.Util.UniqueObject;
using Renrebex.Logic;

namespace Renrebex.Graphics.Util.Pool
{
    public class PoolObject : BucketUpdateBehaviour, IUniqueObject
    {
        internal Pool InternalPoolGroup
        {
            get;
            set;
        }

        internal int InternalPoolIndex
        {
            get;
            set;
        }

        internal bool InternalInPool
        {
            get;
            set;
        }

        public int UniqueObjectIndex
        {
            get
            {
                return InternalPoolIndex;
            }
        }

        public bool InPool
        {
            get
            {
                return InternalInPool;
            }
        }

        internal virtual void OnInit()
        {

        }

        internal virtual void OnPoolPop()
        {

        }

        internal virtual void OnPoolPush()
        {
        }

        protected virtual void OnDestroy()
        {
            // On destruction, this object is reported to the PoolManager instance.
            Manager<PoolManager>.Instance.OnDestroyPoolObject(this);
        }
    }
}
