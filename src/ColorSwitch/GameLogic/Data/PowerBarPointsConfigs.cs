/*
 * Holds two serializable tables of power bar point values, with their defaults set by field
 * initializers.
 */
using System;

namespace Renrebex.ColorSwitch.GameLogic.Data
{
	[Serializable]
	public class PowerBarPointsConfigs
	{
	    public int[] SizeOfBurst = new int[]{ 0, 0, 2, 3, 5, 15, 25, 40, 45, 50 };
		public int[] ComboTwines = new int[]{ 5, 15, 30, 40, 50};
	}
}
