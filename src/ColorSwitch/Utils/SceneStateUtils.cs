/*
 * Reports whether the scene state manager's Dialogs layer is currently active.
 */
using Renrebex.Logic;
using Renrebex.Logic.SceneState;

namespace Renrebex.ColorSwitch.Utils
{
	public static class SceneStateUtils
	{
		public static bool IsAnyDialogOpen
		{
			get
			{
				return Manager<SceneStateManager>.Instance.IsLayerActive(SceneStateLayer.Dialogs);
			}
		}
	}
}
