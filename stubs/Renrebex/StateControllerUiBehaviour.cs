// Stands in for the maker framework's StateControllerUiBehaviour, the UI side of a scene state. It
// lives in namespace Renrebex because UI controllers that import no framework namespace use it.
using System;
using UnityEngine;

namespace Renrebex
{
	public class StateControllerUiBehaviour : MonoBehaviour
	{
		public virtual void OnStateEnter (Type previousStateType, object userData)
		{
		}

		public virtual void OnStateExit (Type nextStateType)
		{
		}
	}
}
