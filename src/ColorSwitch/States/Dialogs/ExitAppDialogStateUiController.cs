using UnityEngine;

namespace Renrebex.ColorSwitch.States.Dialogs
{
	/// <summary>
	/// Exit dialog UI: the plain exit-app form, or the leave-level form, which warns when a move
	/// was already made.
	/// </summary>
	public class ExitAppDialogStateUiController : StateControllerUiBehaviour
	{
		[SerializeField]
		private GameObject ExitAppPanel;
		[SerializeField]
		private GameObject LeaveLevelPanel;
		[SerializeField]
		private GameObject MoveMadeWarning;

		public void SetUi(bool hasLevelTreeData, bool moveMade)
		{
			ExitAppPanel.SetActive(!hasLevelTreeData);
			LeaveLevelPanel.SetActive(hasLevelTreeData);
			MoveMadeWarning.SetActive(moveMade);
		}
	}
}
