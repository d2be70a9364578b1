using UnityEngine;
using Renrebex.ColorSwitch.Model;

namespace Renrebex.ColorSwitch.UI.Controller.Boosters
{
	/// <summary>
	/// A booster button; it carries the booster it shows.
	/// </summary>
	public class BoosterController : MonoBehaviour
	{
		public BoosterData BoosterData { get; set; }
	}
}
