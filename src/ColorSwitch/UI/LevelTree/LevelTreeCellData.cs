using Renrebex.ColorSwitch.States.Scene;

namespace Renrebex.ColorSwitch.UI.LevelTree
{
	/// <summary>
	/// Cell of the level tree list; it knows the tree it belongs to.
	/// </summary>
	public class LevelTreeCellData
	{
		public LevelTreeCellData(LevelTreeSceneStateUiController levelTree)
		{
			LevelTree = levelTree;
		}

		public LevelTreeSceneStateUiController LevelTree { get; }
	}
}
