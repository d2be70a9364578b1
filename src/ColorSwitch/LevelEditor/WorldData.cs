/*
 * A serializable world holding an ordered list of stages, each bound to the same level type LD.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Renrebex.ColorSwitch.LevelEditor
{
	[System.Serializable]
	public class WorldData<SD,LD> : SaveableData where SD : StageData<LD> where LD : LevelData
	{
		[SerializeField]
		public List<SD> Stages = new List<SD>();
	}
}
