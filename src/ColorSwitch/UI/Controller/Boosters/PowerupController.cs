using UnityEngine;

namespace Renrebex.ColorSwitch.UI.Controller.Boosters
{
	/// <summary>
	/// An in-game power-up button; ready while the power-up is selected to be used.
	/// </summary>
	public class PowerupController : BoosterController
	{
		[SerializeField]
		private GameObject ReadyHighlight;

		public bool IsReady { get; private set; }

		/// <summary>
		/// The stand-in UI changes at once, so instant changes nothing.
		/// </summary>
		public void SetPowerReady(bool ready, bool instant)
		{
			IsReady = ready;
			ReadyHighlight.SetActive(ready);
		}
	}
}
