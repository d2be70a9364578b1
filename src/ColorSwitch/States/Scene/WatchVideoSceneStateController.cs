using Renrebex.Logic;

namespace Renrebex.ColorSwitch.States.Scene
{
	/// <summary>
	/// The watch-video scene of the roulette. No video is ever offered here, so back returns to
	/// the level tree.
	/// </summary>
	public class WatchVideoSceneStateController : CommonSceneStateController<StateControllerUiBehaviour, SceneStatePersistentData>
	{
		public override bool OnMessageEvent(MessageEvent msgEvent)
		{
			if (msgEvent.EventId == MessageId.BACK_BUTTON)
			{
				Manager<SceneStateManager>.Instance.SetParameterIntTrigger(MainSmController.Type, (int)MainSmController.MainSmTriggerType.LevelTree, null);
				return true;
			}
			return base.OnMessageEvent(msgEvent);
		}
	}
}
