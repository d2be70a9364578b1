/*
 * Wraps the shared PoolManager for one prefab type. Init pre-creates PoolSize instances. Pop
 * returns an instance that is enabled and active, and Push hands it back, or destroys it when no
 * PoolManager exists. Virtual flags let subclasses choose whether pushed objects are deactivated
 * or disabled and whether they are kept on scene change.
 */
using Renrebex.Graphics.Util.Pool;
using Renrebex.Logic;
using UnityEngine;

namespace Renrebex.ColorSwitch.Pool {
	public abstract class AbstractPool<T> : MonoBehaviour where T : PoolObject {
		[SerializeField]
		public T Prefab;
		[SerializeField]
		int PoolSize = 10;

		public string Tag { get { return GetType().Name; } }
		public virtual bool DeactivateObjectOnPush { get { return true; } }
		public virtual bool DisableObjectOnPush { get { return false; } }
		public virtual bool KeepOnSceneChange { get { return true; } }

		/// <summary>
		/// A negative poolSize, including the default -1, keeps the serialized PoolSize.
		/// </summary>
		public virtual void Init(int poolSize = -1) {
			if (poolSize >= 0) {
				PoolSize = poolSize;
			}

			Manager<PoolManager>.Instance.PreCreate(Prefab, PoolSize, false, KeepOnSceneChange);
		}

		public T Pop() {
			T controller = Manager<PoolManager>.Instance.Pop<T>(Prefab, transform);
			controller.enabled = true;
			controller.gameObject.SetActive(true);
			return controller;
		}

		public void Push(T controller) {
			if (Manager<PoolManager>.Instance == null) {
				Destroy(controller.gameObject);
				return;
			}

			controller.enabled = !DisableObjectOnPush;
			Manager<PoolManager>.Instance.Push<T>(controller, DeactivateObjectOnPush, DisableObjectOnPush);
		}

		public void PushAll() {
			Manager<PoolManager>.Instance.PushAll<T>(Prefab, DeactivateObjectOnPush, DisableObjectOnPush);
		}
	}
}
