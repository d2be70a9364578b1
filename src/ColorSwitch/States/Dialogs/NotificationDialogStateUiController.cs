using UnityEngine;

namespace Renrebex.ColorSwitch.States.Dialogs
{
	/// <summary>
	/// Notification dialog UI: one panel for each notification type, indexed by its value.
	/// </summary>
	public class NotificationDialogStateUiController : StateControllerUiBehaviour
	{
		[SerializeField]
		private GameObject[] TypePanels;

		public void SetUi(NotificationDialogStateData.NotificationDialogType dialogType)
		{
			for (int i = 0; i < TypePanels.Length; i++)
			{
				TypePanels[i].SetActive(i == (int)dialogType);
			}
		}
	}
}
