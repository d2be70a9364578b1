using System;

namespace Renrebex.ColorSwitch.GameLogic.Data
{
	/// <summary>
	/// Colour grading of the game scene.
	/// </summary>
	[Serializable]
	public class ColorGrades
	{
	}
}
