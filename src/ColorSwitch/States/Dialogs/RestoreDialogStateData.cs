using System.Collections.Generic;
using Renrebex.ColorSwitch.GameLogic;

namespace Renrebex.ColorSwitch.States.Dialogs
{
	/// <summary>
	/// Payload that opens the restore progress dialog.
	/// </summary>
	public class RestoreDialogStateData
	{
		/// <summary>
		/// The saved level results that a restore puts back.
		/// </summary>
		public ICollection<LevelStatsData> LevelStats { get; set; }
	}
}
