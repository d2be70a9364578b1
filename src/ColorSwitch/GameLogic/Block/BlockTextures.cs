using System;
using UnityEngine;

namespace Renrebex.ColorSwitch.GameLogic.Block
{
	/// <summary>
	/// The block sprites of the two atlases (plain and glow). A sprite is found by name: the block
	/// type followed by its colour (none for colourless blocks), e.g. "ColorRed" or "Rock";
	/// "Undertile", "Pin" and "Box" followed by the count, e.g. "Box2"; or the ExtraSpriteType.
	/// </summary>
	[Serializable]
	public class BlockTextures
	{
		public Texture2D Atlas;
		public Texture2D GlowAtlas;
		public Sprite[] Sprites = new Sprite[0];
		public Sprite[] GlowSprites = new Sprite[0];

		public Sprite GetBlockSprite(BlockData blockData, bool glow)
		{
			string colorName = blockData.ColorType == ColorType.None ? "" : blockData.ColorType.ToString();
			return GetSprite(blockData.BlockType + colorName, glow);
		}

		public Sprite GetBlockSprite(ExtraSpriteType extraSpriteType, bool glow)
		{
			return GetSprite(extraSpriteType.ToString(), glow);
		}

		public Sprite GetUndertileSprite(int power)
		{
			return GetSprite("Undertile" + power, false);
		}

		public Sprite GetPinSprite(int pin)
		{
			return GetSprite("Pin" + pin, false);
		}

		public Sprite GetBoxSprite(int power, bool glow)
		{
			return GetSprite("Box" + power, glow);
		}

		public Texture2D GetSpriteTexture(Sprite sprite, bool glow)
		{
			return glow ? GlowAtlas : Atlas;
		}

		/// <summary>
		/// Returns null when the atlas has no sprite of that name.
		/// </summary>
		private Sprite GetSprite(string name, bool glow)
		{
			return Array.Find(glow ? GlowSprites : Sprites, sprite => sprite.name == name);
		}
	}
}
