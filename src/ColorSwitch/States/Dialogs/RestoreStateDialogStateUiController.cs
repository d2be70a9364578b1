using UnityEngine;

namespace Renrebex.ColorSwitch.States.Dialogs
{
	/// <summary>
	/// Restore dialog UI: the initial choice, and one warning for each choice that asks to
	/// confirm it.
	/// </summary>
	public class RestoreStateDialogStateUiController : StateControllerUiBehaviour
	{
		[SerializeField]
		private GameObject ChoicePanel;
		[SerializeField]
		private GameObject RestoreWarningPanel;
		[SerializeField]
		private GameObject NewGameWarningPanel;

		public void ResetDialog(RestoreDialogStateData data)
		{
			ShowPanel(ChoicePanel);
		}

		public void RestoreGameWarning()
		{
			ShowPanel(RestoreWarningPanel);
		}

		public void StartNewGameWarning()
		{
			ShowPanel(NewGameWarningPanel);
		}

		private void ShowPanel(GameObject panel)
		{
			ChoicePanel.SetActive(panel == ChoicePanel);
			RestoreWarningPanel.SetActive(panel == RestoreWarningPanel);
			NewGameWarningPanel.SetActive(panel == NewGameWarningPanel);
		}
	}
}
