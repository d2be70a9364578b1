using Renrebex.Logic;

namespace Renrebex.ColorSwitch.States.Scene
{
	/// <summary>
	/// Settings scene; the legal terms screen returns to it when it was entered from here.
	/// </summary>
	public class SettingsSceneStateController : CommonSceneStateController<StateControllerUiBehaviour, SceneStatePersistentData>
	{
	}
}
