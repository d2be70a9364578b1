// Stands in for the maker framework's Renrebex.Logic.SceneStateBehaviour: the base of every state
// that the scene state manager shows on one of its layers.
using System;
using Renrebex.Logic.SceneStateMachineInternal;
using UnityEngine;

namespace Renrebex.Logic
{
	public class SceneStateBehaviour : MonoBehaviour
	{
		/// <summary>
		/// The main scene trigger value that returns from the pre-game screen to the level tree.
		/// </summary>
		public const int GoFromPreGame = 5;

		/// <summary>
		/// Called when the state is shown. previousStateType is the state that left this layer
		/// (null if the layer was empty); userData is the trigger's third argument.
		/// </summary>
		protected virtual void OnStateEnter (Type previousStateType, object userData)
		{
		}

		/// <summary>
		/// Called when the state leaves its layer. nextStateType is the state that takes its place,
		/// or null when the layer closes.
		/// </summary>
		protected virtual void OnStateExit (Type nextStateType)
		{
		}

		/// <summary>
		/// Returns true when the message is handled; it then goes no further.
		/// </summary>
		public virtual bool OnMessageEvent (MessageEvent msgEvent)
		{
			return false;
		}

		/// <summary>
		/// Called every frame while the state is active.
		/// </summary>
		public virtual void OnPreUpdate (float deltaTime)
		{
		}

		/// <summary>
		/// Called when the layers above this state close and it is the top state again.
		/// </summary>
		public virtual void OnResume ()
		{
		}

		/// <summary>
		/// Called on entry with the state that left this layer and how long it was shown. The
		/// stand-in reports nothing.
		/// </summary>
		public virtual void DoScreenChangeAnalytics (SceneStateMachineState prevState, TimeSpan prevStateDuration, string triggerName)
		{
		}

		internal void Enter (Type previousStateType, object userData)
		{
			OnStateEnter (previousStateType, userData);
		}

		internal void Exit (Type nextStateType)
		{
			OnStateExit (nextStateType);
		}
	}
}
