/*
 * Serializable outline colours for locked, current and unlocked level buttons.
 */
using UnityEngine;

namespace Renrebex.ColorSwitch.GameLogic.Data
{
	[System.Serializable]
	public class LevelButtonOutlineColors
	{
		public Color Locked;
		public Color Current;
		public Color Unlocked;
	}
}
