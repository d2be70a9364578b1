using System;

namespace Renrebex.ColorSwitch.GameLogic.Data
{
	/// <summary>
	/// The colours the game uses for its block colours.
	/// </summary>
	[Serializable]
	public class ColorConfigs
	{
	}
}
