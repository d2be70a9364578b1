using UnityEngine.EventSystems;

namespace Renrebex.ColorSwitch.UI
{
	/// <summary>
	/// The avatar in the top bar.
	/// </summary>
	public class TopPanelAngelaController : UIBehaviour
	{
		public void Show()
		{
			gameObject.SetActive(true);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}
	}
}
