/*
 * Stores a stage's levels as a main list plus numbered variant lists whose slots match the main
 * list by index. Variant 0 is the main list and variant n lives at LevelVariants[n - 1]. Reading a
 * missing or null variant slot falls back to the main level, and inserting into or removing from
 * the main list shifts each variant list as well, so slots stay matched.
 */
using System;
using System.Collections.Generic;
using Renrebex.ColorSwitch.LevelEditor;
using UnityEngine;

namespace Renrebex.ColorSwitch.GameLogic
{
	[Serializable]
	public class LevelVariant
	{
		[SerializeField]
		public List<CSLevelData> Levels = new List<CSLevelData>();
	}

	[System.Serializable]
	public class CSStageData : StageData<CSLevelData>
	{
		public CSWorldData Parent;

		[SerializeField]
		private List<LevelVariant> LevelVariants = new List<LevelVariant>();

		public CSStageData() : base() { }

		/// <summary>
		/// Returns null only when index is past the end of the main list; any variant miss returns
		/// the main level at that index.
		/// </summary>
		public CSLevelData GetLevel(int index, int variant)
		{
			if (LevelCount <= index)
			{
				return null;
			}
			if (variant == 0)
			{
				return Levels[index];
			}
			if (LevelVariants.Count < variant)
			{
				return Levels[index];
			}

			int variantIndex = variant - 1;
			List<CSLevelData> variantLevels = LevelVariants[variantIndex].Levels;
			if (variantLevels.Count <= index)
			{
				return Levels[index];
			}

			CSLevelData variantLevel = variantLevels[index];
			if (variantLevel == null)
			{
				return Levels[index];
			}
			return variantLevel;
		}

		public void AddLevel(CSLevelData level)
		{
			Levels.Add(level);
		}

		public void InsertLevel(int index, CSLevelData level)
		{
			Levels.Insert(index, level);

			for (int i = 0; i < LevelVariants.Count; i++)
			{
				var variant = LevelVariants[i];
				// Pads each short variant list with nulls so Insert at index is valid: a variant
				// with 1 entry and index 3 gains two nulls, which brings it to 3, then a null is
				// inserted at position 3.
				while (variant.Levels.Count <= (index - 1))
				{
					variant.Levels.Add(null);
				}
				variant.Levels.Insert(index, null);
			}
		}

		public void SetLevel(CSLevelData level, int index, int variant)
		{
			if (variant == 0)
			{
				Levels[index] = level;
				return;
			}

			// Creates empty variant lists up to the requested number, so variant 3 on a stage with
			// one variant adds two lists.
			while (LevelVariants.Count < variant)
			{
				LevelVariants.Add(new LevelVariant());
			}

			int variantIndex = variant - 1;
			LevelVariant levelVariant = LevelVariants[variantIndex];
			while (levelVariant.Levels.Count <= index)
			{
				levelVariant.Levels.Add(null);
			}
			levelVariant.Levels[index] = level;
		}

		public bool RemoveLevel(CSLevelData level, int variant)
		{
			if (variant == 0)
			{
				// The index is found before removal so the variant lists can drop the same slot; a
				// level not in the list gives -1, which leaves every variant list untouched.
				int indexToRemove = Levels.IndexOf(level);
				Levels.Remove(level);

				for (int i = 0; i < LevelVariants.Count; i++)
				{
					LevelVariant levelVariant = LevelVariants[i];
					if (indexToRemove < 0 || levelVariant.Levels.Count <= indexToRemove)
					{
						continue;
					}
					LevelVariants[i].Levels.RemoveAt(indexToRemove);
				}
				return true;
			}

			if (LevelVariants.Count < variant)
			{
				return false;
			}

			// Empties the first matching slot by reference, so later variant levels stay in line
			// with the main list.
			int variantIndex = variant - 1;
			List<CSLevelData> variantLevels = LevelVariants[variantIndex].Levels;
			for (int i = 0; i < variantLevels.Count; i++)
			{
				if (variantLevels[i] != level)
				{
					continue;
				}
				variantLevels[i] = null;
				return true;
			}
			return false;
		}

	}
}
