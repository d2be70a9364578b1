/*
 * A concrete world type made of CSStageData stages that hold CSLevelData levels.
 */
using Renrebex.ColorSwitch.LevelEditor;

namespace Renrebex.ColorSwitch.GameLogic
{
	[System.Serializable]
	public class CSWorldData : WorldData<CSStageData,CSLevelData> { }
}
