// Stands in for the maker framework's Renrebex.Logic.SceneState.SceneStateLayer: layer indices of
// the scene state manager.
namespace Renrebex.Logic.SceneState
{
	public static class SceneStateLayer
	{
		public const int Dialogs = (int) SceneStateManager.StateStackValues.DIALOGS;
	}
}
