using Renrebex.ColorSwitch.LevelEditor;

namespace Renrebex.ColorSwitch.GameLogic {
	[System.Serializable]
	public class CSUniverseData : UniverseData<CSWorldData,CSStageData,CSLevelData>
	{
		public CSUniverseData() : base()
		{
		}
	}
}
