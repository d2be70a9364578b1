namespace Renrebex.ColorSwitch.Pool {
	/// <summary>
	/// Pool of the level buttons of the level tree.
	/// </summary>
	public class LevelButtonsPool : AbstractPool<CSPoolObject> {
	}
}
