// Stands in for the maker framework's UI widgets (Renrebex.UI): a localized label, an atlas image,
// a text with inline sprites and number formatting. There are no string tables or atlases here.
using System.Globalization;
using UnityEngine;

namespace Renrebex.UI
{
	public class Localizer : MonoBehaviour
	{
		public void Localize (string key, params object[] args)
		{
		}
	}

	public class AtlasImage : UnityEngine.UI.Image
	{
		public void SetSpriteAndMaterialWithName (string spriteName)
		{
		}

		public void SetSpriteAndMaterialWithSprite (Sprite newSprite)
		{
			sprite = newSprite;
		}
	}

	/// <summary>
	/// A text whose marker "[n]" shows the sprite of slot n, scaled and offset.
	/// </summary>
	public class RichText : UnityEngine.UI.Text
	{
		public void SetSpriteInfoSprite (int slot, Sprite sprite)
		{
		}

		public void SetSpriteInfoScale (int slot, float scale)
		{
		}

		public void SetSpriteInfoOffset (int slot, Vector2 offset)
		{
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
