using Renrebex.Logic;

namespace Renrebex.ColorSwitch.States.Scene
{
	/// <summary>
	/// Move reward animation state. Back skips the animation; its UI posts the end of the
	/// sequence.
	/// </summary>
	public class MoveRewardSceneStateController : CommonGameSceneStateController<MoveRewardSceneStateUiController, SceneStatePersistentData>
	{
		public override bool OnMessageEvent(MessageEvent msgEvent)
		{
			switch (msgEvent.EventId)
			{
			case (int)CommonMessageIds.MSG_BACK_BUTTON:
				UiController.FastForwardSequence();
				return true;
			}
			return base.OnMessageEvent(msgEvent);
		}
	}
}
