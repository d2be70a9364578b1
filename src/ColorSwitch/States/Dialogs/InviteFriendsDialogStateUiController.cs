using UnityEngine;
using UnityEngine.UI;

using Starlite.Raven;

using Renrebex.Logic;
using Renrebex.ColorSwitch.UI.Controller;

namespace Renrebex.ColorSwitch.States.Dialogs
{
	/// <summary>
	/// UI controller.
	/// </summary>
	public class InviteFriendsDialogStateUiController : StateControllerUiBehaviour
	{
	}

}
