// Stands in for the maker framework's pooled visual effect (Renrebex.Graphics.Effect.Effect).
using Renrebex.Graphics.Util.Pool;
using UnityEngine;

namespace Renrebex.Graphics.Effect
{
	/// <summary>
	/// An effect object taken from a pool; it lives while IsAlive.
	/// </summary>
	public abstract class Effect : PoolObject
	{
		public abstract bool IsAlive { get; }

		protected abstract void OnRestart ();

		protected abstract void OnPlay (object data);

		protected abstract void OnStop (bool immediate);

		/// <summary>
		/// Called every frame.
		/// </summary>
		public abstract void OnUpdate (float deltaTime);

		void Update ()
		{
			OnUpdate (Time.deltaTime);
		}

		public void Play (object data)
		{
			OnRestart ();
			OnPlay (data);
		}
	}
}
