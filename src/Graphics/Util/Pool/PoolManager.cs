using System.Collections.Generic;
using Renrebex.Logic;
using UnityEngine;

namespace Renrebex.Graphics.Util.Pool
{
    /// <summary>
    /// Keeps one pool per prefab. Pooled copies wait as children of this object; Pop hands one out
    /// (making a new copy when none waits) and Push takes it back.
    /// </summary>
    public class PoolManager : Manager<PoolManager>
    {
        private readonly Dictionary<PoolObject, Pool> Pools = new Dictionary<PoolObject, Pool>();

        /// <summary>
        /// Makes copies of prefab until its pool holds count of them. Unless deactivate is set they
        /// stay active, so they can be rendered once before ToggleObjects hides them.
        /// </summary>
        public void PreCreate<T>(T prefab, int count, bool deactivate, bool keepOnSceneChange) where T : PoolObject
        {
            Pool pool = GetPool(prefab);
            while (pool.Objects.Count < count)
            {
                PoolObject poolObject = Create(pool);
                if (deactivate)
                {
                    poolObject.gameObject.SetActive(false);
                }
            }
        }

        public T Pop<T>(T prefab, Transform parent) where T : PoolObject
        {
            Pool pool = GetPool(prefab);
            PoolObject poolObject = pool.Objects.Find(candidate => candidate.InternalInPool) ?? Create(pool);
            poolObject.InternalInPool = false;
            poolObject.transform.SetParent(parent, false);
            poolObject.OnPoolPop();
            return (T)poolObject;
        }

        /// <summary>
        /// Takes a copy back; pushing one that is already in the pool does nothing.
        /// </summary>
        public void Push<T>(T poolObject, bool deactivate, bool disable) where T : PoolObject
        {
            if (poolObject.InternalInPool)
            {
                return;
            }
            poolObject.InternalInPool = true;
            poolObject.OnPoolPush();
            poolObject.transform.SetParent(transform, false);
            if (deactivate)
            {
                poolObject.gameObject.SetActive(false);
            }
            if (disable)
            {
                poolObject.enabled = false;
            }
        }

        /// <summary>
        /// Takes back every handed-out copy of prefab.
        /// </summary>
        public void PushAll<T>(T prefab, bool deactivate, bool disable) where T : PoolObject
        {
            Pool pool;
            if (!Pools.TryGetValue(prefab, out pool))
            {
                return;
            }
            foreach (PoolObject poolObject in pool.Objects.ToArray())
            {
                Push(poolObject, deactivate, disable);
            }
        }

        public void SetParentPosition(Vector3 position)
        {
            transform.position = position;
        }

        /// <summary>
        /// Shows or hides the copies waiting in the pools.
        /// </summary>
        public void ToggleObjects(bool active)
        {
            foreach (Pool pool in Pools.Values)
            {
                foreach (PoolObject poolObject in pool.Objects)
                {
                    if (poolObject.InternalInPool)
                    {
                        poolObject.gameObject.SetActive(active);
                    }
                }
            }
        }

        /// <summary>
        /// A destroyed copy leaves its pool.
        /// </summary>
        public void OnDestroyPoolObject(PoolObject poolObject)
        {
            if (poolObject.InternalPoolGroup != null)
            {
                poolObject.InternalPoolGroup.Objects.Remove(poolObject);
            }
        }

        private Pool GetPool(PoolObject prefab)
        {
            Pool pool;
            if (!Pools.TryGetValue(prefab, out pool))
            {
                pool = new Pool(prefab);
                Pools[prefab] = pool;
            }
            return pool;
        }

        private PoolObject Create(Pool pool)
        {
            PoolObject poolObject = Instantiate(pool.Prefab, transform);
            poolObject.InternalPoolGroup = pool;
            poolObject.InternalPoolIndex = pool.Objects.Count;
            poolObject.InternalInPool = true;
            pool.Objects.Add(poolObject);
            poolObject.OnInit();
            return poolObject;
        }
    }
}
