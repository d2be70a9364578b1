/*
 * The top of the data hierarchy: a list of worlds, with the type parameters tying each world to
 * its stage and level types.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Renrebex.ColorSwitch.LevelEditor
{
	[System.Serializable]
	public class UniverseData<WD,SD,LD> : SaveableData where WD : WorldData<SD,LD> where SD : StageData<LD> where LD : LevelData
	{
		[SerializeField]
		public List<WD> Worlds = new List<WD>();
	}
}
