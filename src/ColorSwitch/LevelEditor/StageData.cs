/*
 * A generic serializable stage holding an ordered list of LD levels; LevelCount reads the list's
 * current size.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Renrebex.ColorSwitch.LevelEditor
{
	[System.Serializable]
	public class StageData<LD> : SaveableData where LD : LevelData
	{
		[SerializeField]
		public List<LD> Levels = new List<LD>();
		public int LevelCount { get { return Levels.Count; } }
	}
}
