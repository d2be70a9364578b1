// Stands in for the maker framework's UI widgets (Renrebex.UI): a localized label, an atlas image,
// a text with inline sprites and number formatting. There are no string tables or atlases here, so
// they keep the key, sprite name and sprite slots they were given.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Renrebex.UI
{
	public class Localizer : MonoBehaviour
	{
		public string Key { get; private set; }

		public object[] Args { get; private set; }

		/// <summary>
		/// Shows the text of the key, formatted with the arguments.
		/// </summary>
		public void Localize (string key, params object[] args)
		{
			Key = key;
			Args = args;
		}
	}

	public class AtlasImage : UnityEngine.UI.Image
	{
		public string SpriteName { get; private set; }

		public void SetSpriteAndMaterialWithName (string spriteName)
		{
			SpriteName = spriteName;
		}

		public void SetSpriteAndMaterialWithSprite (Sprite newSprite)
		{
			sprite = newSprite;
			SpriteName = newSprite != null ? newSprite.name : null;
		}
	}

	/// <summary>
	/// A text whose marker "[n]" shows the sprite of slot n, scaled and offset.
	/// </summary>
	public class RichText : UnityEngine.UI.Text
	{
		public class SpriteInfo
		{
			public Sprite Sprite;
			public float Scale = 1f;
			public Vector2 Offset;
		}

		public readonly List<SpriteInfo> SpriteInfos = new List<SpriteInfo> ();

		SpriteInfo Slot (int slot)
		{
			while (SpriteInfos.Count <= slot) {
				SpriteInfos.Add (new SpriteInfo ());
			}
			return SpriteInfos[slot];
		}

		public void SetSpriteInfoSprite (int slot, Sprite sprite)
		{
			Slot (slot).Sprite = sprite;
		}

		public void SetSpriteInfoScale (int slot, float scale)
		{
			Slot (slot).Scale = scale;
		}

		public void SetSpriteInfoOffset (int slot, Vector2 offset)
		{
			Slot (slot).Offset = offset;
		}
	}

	public static class StringFormatHelper
	{
		static readonly NumberFormatInfo HairSpaceGroups = new NumberFormatInfo { NumberGroupSeparator = "\u200A" };

		/// <summary>
		/// The number with its thousands split by hair spaces, e.g. 12345 gives "12 345".
		/// </summary>
		public static string FormatWithHairSpace (int value)
		{
			return value.ToString ("#,0", HairSpaceGroups);
		}
	}
}
