using Renrebex.Logic;

namespace Renrebex.ColorSwitch.States.Scene
{
	/// <summary>
	/// Game state while the board animates; its duration is not reported when the gameplay state
	/// follows it.
	/// </summary>
	public class AnimatingSceneStateController : CommonGameSceneStateController<NoGameSceneStateUiController, SceneStatePersistentData>
	{
	}
}
