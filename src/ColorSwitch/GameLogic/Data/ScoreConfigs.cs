/*
 * Holds serializable score values and scoring settings, with defaults set in the field
 * initializers. ComboMultiplier has eight steps that rise by 0.5 from 1.0 to 3.0 and then stay at
 * 3.0.
 */
using System;

namespace Renrebex.ColorSwitch.GameLogic.Data
{
	[Serializable]
	public class ScoreConfigs
	{
		public int BasicBurstScore = 100;
		public int AditionalPatchScore = 150;
		public float[] ComboMultiplier = { 1.0f, 1.5f, 2.0f, 2.5f, 3.0f, 3.0f, 3.0F, 3.0f };
		public int DirectionalBurstPatchScore = 100;
		public int UndertileScore = 300;
		public int ButtonScore = 500;
		public int RockBurstScore = 200;
		public int PinnedBurstScore = 200;
		public int BoxStageBurstScore = 150;
		public int InkBurstScore = 30;

		public int ConstructorBurstScore = 1000;
		public int ShifterBurstScore = 500;

		public int MinConnectNum = 3;
		public bool ComboMultiplyAll = false;
	}
}
