using UnityEngine.EventSystems;

namespace Renrebex.ColorSwitch.UI
{
	/// <summary>
	/// A progress bar; Value is the fill from 0 to 1.
	/// </summary>
	public class CSProgressBarController : UIBehaviour
	{
		public float Value { get; set; }
	}
}
