// Stands in for the maker framework's debug panel (Renrebex.Devel.O7Debug.HomeDebugSettings).
using UnityEngine;

namespace Renrebex.Devel.O7Debug
{
	public class HomeDebugSettings : MonoBehaviour
	{
		public bool IsGUIDebugOpen { get; set; }

		public void CloseGUIDebug ()
		{
			IsGUIDebugOpen = false;
		}
	}
}
