/*
 * Three parallel serializable asset sets with one field per block or tile kind: two sets of
 * textures and one set of materials. Each set has the same seventeen named entries plus a Boxes
 * array, so an entry in one set has a same-named partner in the others.
 */
using System;
using UnityEngine;

namespace Renrebex.ColorSwitch.GameLogic.Data
{
	[Serializable]
	public class TexturesRgb
	{
		public Texture2D Color;
		public Texture2D ColorBall;
		public Texture2D ColorBallHorizontal;
		public Texture2D ColorBallVertical;
		public Texture2D ColorStar;
		public Texture2D Random;
		public Texture2D Rock;
		public Texture2D Empty;
		public Texture2D NoBlock;
		public Texture2D Button;
		public Texture2D FireBlock;
		public Texture2D Undertile1;
		public Texture2D Undertile2;
		public Texture2D Pin1;
		public Texture2D Pin2;
		public Texture2D RainbowPiece;
		public Texture2D RainbowStar;

		/// <summary>
		/// A new instance starts with five empty slots, and serialized data can replace the array.
		/// </summary>
		public Texture2D[] Boxes = new Texture2D[5];
	}

	/// <summary>
	/// Same fields and Boxes size as TexturesRgb.
	/// </summary>
	[Serializable]
	public class TexturesA
	{
		public Texture2D Color;
		public Texture2D ColorBall;
		public Texture2D ColorBallHorizontal;
		public Texture2D ColorBallVertical;
		public Texture2D ColorStar;
		public Texture2D Random;
		public Texture2D Rock;
		public Texture2D Empty;
		public Texture2D NoBlock;
		public Texture2D Button;
		public Texture2D FireBlock;
		public Texture2D Undertile1;
		public Texture2D Undertile2;
		public Texture2D Pin1;
		public Texture2D Pin2;
		public Texture2D RainbowPiece;
		public Texture2D RainbowStar;

		public Texture2D[] Boxes = new Texture2D[5];
	}

	/// <summary>
	/// The same entries as the texture sets, holding Material assets instead.
	/// </summary>
	[Serializable]
	public class Materials
	{
		public Material Color;
		public Material ColorBall;
		public Material ColorBallHorizontal;
		public Material ColorBallVertical;
		public Material ColorStar;
		public Material Random;
		public Material Rock;
		public Material Empty;
		public Material NoBlock;
		public Material Button;
		public Material FireBlock;
		public Material Undertile1;
		public Material Undertile2;
		public Material Pin1;
		public Material Pin2;
		public Material RainbowPiece;
		public Material RainbowStar;

		public Material[] Boxes = new Material[5];
	}
}
