/*
 * Base for pooled objects. It records its local position, scale and rotation in Awake and restores
 * them in OnReset on every pop, so reused objects start from their initial pose. Each instance
 * also takes a sequential id from one static counter.
 */
using Renrebex.Logic;
using Renrebex.Util;
using UnityEngine;

namespace Renrebex.ColorSwitch.Pool
{
	public class CSPoolObject : Graphics.Util.Pool.PoolObject
	{
		private static int CommonInstanceId;

		protected Vector3 InitialPosition;
		protected Vector3 InitialScale;
		protected Quaternion InitialRotation;

		protected int InstanceId;

		public CSPoolObject()
		{

		}

		protected override void Awake()
		{
			base.Awake();
			InitialPosition = transform.localPosition;
			InitialScale = transform.localScale;
			InitialRotation = transform.localRotation;
			InstanceId = CommonInstanceId++;
		}

		public virtual void OnReset()
		{
			transform.localPosition = InitialPosition;
			transform.localScale = InitialScale;
			transform.localRotation = InitialRotation;
		}

		internal override void OnPoolPop()
		{
			base.OnPoolPop();
			OnReset();
		}
	}
}
