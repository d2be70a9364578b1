using Renrebex.Logic;

namespace Renrebex.ColorSwitch.States.Scene
{
	/// <summary>
	/// Level-end state that resolves the moves left after the level-complete animation; entered
	/// with a boxed bool that tells whether to resolve.
	/// </summary>
	public class ResolvingSceneStateController : CommonGameSceneStateController<NoGameSceneStateUiController, SceneStatePersistentData>
	{
		protected override void OnStateEnter(System.Type previousStateType, object userData)
		{
			base.OnStateEnter(previousStateType, userData);
			GameManager.ResolveMovesLeft((bool)userData);
		}
	}
}
