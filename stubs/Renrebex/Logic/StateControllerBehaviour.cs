// Stands in for the maker framework's Renrebex.Logic.StateControllerBehaviour: a scene state with
// a UI controller that follows the state's enter and exit.
using System;

namespace Renrebex.Logic
{
	public class StateControllerBehaviour<TUi, TData> : SceneStateBehaviour where TUi : StateControllerUiBehaviour where TData : SceneStatePersistentData, new()
	{
		TUi uiController;

		/// <summary>
		/// The TUi on this GameObject or below it.
		/// </summary>
		public TUi UiController {
			get {
				if (uiController == null) {
					uiController = GetComponentInChildren<TUi> (true);
				}
				return uiController;
			}
		}

		protected override void OnStateEnter (Type previousStateType, object userData)
		{
			if (UiController != null) {
				UiController.OnStateEnter (previousStateType, userData);
			}
		}

		protected override void OnStateExit (Type nextStateType)
		{
			if (UiController != null) {
				UiController.OnStateExit (nextStateType);
			}
		}
	}

	/// <summary>
	/// A pop-up dialog state.
	/// </summary>
	public class DialogControllerBehaviour<TUi, TData> : StateControllerBehaviour<TUi, TData> where TUi : StateControllerUiBehaviour where TData : SceneStatePersistentData, new()
	{
	}
}
