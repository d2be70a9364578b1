/*
 * A serializable record of a button's slot in the trash and the column positions it moves from and
 * to, both of which default to zero.
 */
using System;

namespace Renrebex.ColorSwitch.GameLogic
{
	[Serializable]
	public class ButtonDataContainer
	{
		public int PositionInTrash;
		public int PositionInColumnFrom;
		public int PositionInColumnTo;

		public ButtonDataContainer(int posInTrash, int posInColumnFrom = 0, int posInColumnTo = 0)
		{
			PositionInTrash = posInTrash;
			PositionInColumnFrom = posInColumnFrom;
			PositionInColumnTo = posInColumnTo;
		}
	}
}
