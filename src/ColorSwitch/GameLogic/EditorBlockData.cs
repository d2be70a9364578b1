using System;

namespace Renrebex.ColorSwitch.GameLogic
{
	/// <summary>
	/// Block as stored in a level (a cell of the level editor).
	/// </summary>
	[Serializable]
	public class EditorBlockData : BlockData
	{
		public EditorBlockData(BlockType blockType, PositionIndex index, int pin, int power, ColorType colorType)
			: base(blockType, index, pin, power, colorType)
		{
		}
	}
}
