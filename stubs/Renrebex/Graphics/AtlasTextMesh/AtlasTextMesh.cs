// Stands in for the maker framework's atlas text label (Renrebex.Graphics.AtlasTextMesh): it keeps
// its text.
using UnityEngine;

namespace Renrebex.Graphics.AtlasTextMesh
{
	public class AtlasTextMesh : MonoBehaviour
	{
		public string Text { get; private set; }

		public void SetText (string text)
		{
			Text = text;
		}

		/// <summary>
		/// Sets the tint; the flag says whether the outline takes it too.
		/// </summary>
		public void SetColor (Color color, bool includeOutline)
		{
		}
	}
}
