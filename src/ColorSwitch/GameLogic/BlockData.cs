using System;
using UnityEngine;

namespace Renrebex.ColorSwitch.GameLogic
{
	/// <summary>
	/// One block: its type, colour, cell, pins and box layers (Power).
	/// </summary>
	[Serializable]
	public class BlockData
	{
		[SerializeField]
		private BlockType blockType;
		[SerializeField]
		private ColorType colorType;
		[SerializeField]
		private PositionIndex index;
		[SerializeField]
		private int pin;
		[SerializeField]
		private int power;

		public BlockData(BlockType type, PositionIndex index, int pin, int power, ColorType colorType)
		{
			BlockType = type;
			Index = index;
			Pin = pin;
			Power = power;
			ColorType = colorType;
		}

		/// <summary>
		/// Copies the values; the cell index object is shared.
		/// </summary>
		public BlockData(BlockData blockData)
			: this(blockData.BlockType, blockData.Index, blockData.Pin, blockData.Power, blockData.ColorType)
		{
		}

		public BlockType BlockType
		{
			get { return blockType; }
			private set { blockType = value; }
		}

		public ColorType ColorType
		{
			get { return colorType; }
			protected set { colorType = value; }
		}

		public PositionIndex Index
		{
			get { return index; }
			protected set { index = value; }
		}

		public int Pin
		{
			get { return pin; }
			protected set { pin = value; }
		}

		public int Power
		{
			get { return power; }
			protected set { power = value; }
		}

		/// <summary>
		/// Blocks without a colour (rocks, buttons, board tiles, ...) are not colour blocks.
		/// </summary>
		public bool IsColor => ColorType != ColorType.None;

		/// <summary>
		/// Removes one box layer; stops at zero.
		/// </summary>
		public void DecreasePower()
		{
			if (Power > 0)
				Power--;
		}

		/// <summary>
		/// Removes one pin; stops at zero.
		/// </summary>
		public void DecreasePin()
		{
			if (Pin > 0)
				Pin--;
		}

		public string AsciiArt()
		{
			return AsciiArt(BlockType, Pin, Power, ColorType);
		}

		/// <summary>
		/// Short text for logs: type/colour/pins/power, e.g. "Color/Red/0/1".
		/// </summary>
		public static string AsciiArt(BlockType blockType, int pin, int power, ColorType colorType)
		{
			return string.Format("{0}/{1}/{2}/{3}", blockType, colorType, pin, power);
		}
	}
}
