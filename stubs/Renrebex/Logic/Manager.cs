// Stands in for the maker framework's Renrebex.Logic.Manager<T>: a MonoBehaviour singleton whose
// static Instance is the live object of type T.
using UnityEngine;

namespace Renrebex.Logic
{
	public class Manager<T> : MonoBehaviour where T : Manager<T>
	{
		/// <summary>
		/// Set in Awake and cleared in OnDestroy, so it is null before the manager is created and
		/// after it is destroyed. Subclasses that need Awake or OnDestroy override them and call
		/// the base.
		/// </summary>
		public static T Instance { get; private set; }

		protected virtual void Awake ()
		{
			Instance = (T) this;
		}

		protected virtual void OnDestroy ()
		{
			if (Instance == this) {
				Instance = null;
			}
		}
	}
}
