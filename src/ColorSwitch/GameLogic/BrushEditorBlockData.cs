/*
 * Block data for a brush that has no board cell: the base gets position (-1, -1), and pin and
 * power default to -1.
 */
using UnityEngine;

namespace Renrebex.ColorSwitch.GameLogic
{
	public class BrushEditorBlockData : EditorBlockData
	{
		public BrushEditorBlockData(BlockType blockType, int pin = -1, int power = -1, ColorType colorType = ColorType.None) : base(blockType, new PositionIndex(-1, -1), pin, power, colorType)
		{
		}
	}
}
