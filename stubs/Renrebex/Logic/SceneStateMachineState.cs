// Stands in for the maker framework's Renrebex.Logic.SceneStateMachineInternal.SceneStateMachineState:
// the record of a state shown on a layer.
namespace Renrebex.Logic.SceneStateMachineInternal
{
	public class SceneStateMachineState
	{
		public SceneStateBehaviour SceneStateBehaviour { get; private set; }

		/// <summary>
		/// UnityEngine.Time.time when the state was entered.
		/// </summary>
		public float EnterTime { get; private set; }

		public SceneStateMachineState (SceneStateBehaviour sceneStateBehaviour, float enterTime)
		{
			SceneStateBehaviour = sceneStateBehaviour;
			EnterTime = enterTime;
		}
	}
}
