using UnityEngine.EventSystems;
using Renrebex.ColorSwitch.UI.Model;

namespace Renrebex.ColorSwitch.UI
{
	/// <summary>
	/// Goal display of the top bar; its values are held in GameModeUiData.
	/// </summary>
	public class GameModeUIController : UIBehaviour
	{
		public GameModeUiData GameModeUiData { get; private set; } = new GameModeUiData();
	}
}
