using Renrebex.Logic;

namespace Renrebex.ColorSwitch.States.Dialogs
{
	/// <summary>
	/// Booster purchase dialog, opened with the booster button to buy for.
	/// TRIGGER_SHOW_BOOSTER_PEEK is the trigger value that opens it.
	/// </summary>
	public class BoosterPurchaseSceneStateController : StateControllerBehaviour<StateControllerUiBehaviour, SceneStatePersistentData>
	{
		public const int TRIGGER_SHOW_BOOSTER_PEEK = (int)DialogsStates.BOOSTER_PURCHASE_DIALOG;

		protected override void OnStateEnter(System.Type previousStateType, object userData)
		{
			throw new System.NotImplementedException("issue 5");
		}
	}
}
