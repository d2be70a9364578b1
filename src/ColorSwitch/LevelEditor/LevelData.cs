/*
 * The serializable base for level types; stage, world and universe data constrain LD to it.
 */
using UnityEngine;

namespace Renrebex.ColorSwitch.LevelEditor
{
	[System.Serializable]
	public class LevelData : SaveableData
	{
	}
}
