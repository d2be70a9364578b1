using Renrebex.ColorSwitch.GameLogic;
using Renrebex.ColorSwitch.States.Dialogs;

namespace Renrebex.ColorSwitch.User
{
	/// <summary>
	/// Holds saved progress found for this player (for example on another device) until the player
	/// restores it or starts new.
	/// </summary>
	public class UserStateRestoreHelper
	{
		/// <summary>
		/// The restore offer, null while there is nothing to restore.
		/// </summary>
		public RestoreDialogStateData PendingRestore { private get; set; }

		public LevelStatsManager LevelStatsManager { private get; set; }

		public bool IsRestoreReady
		{
			get { return PendingRestore != null; }
		}

		public RestoreDialogStateData GetRestoreDialogStateData()
		{
			return PendingRestore;
		}

		/// <summary>
		/// Puts the saved level results back in place of the current ones and drops the offer.
		/// </summary>
		public void RestoreState()
		{
			LevelStatsManager.RestoreData(PendingRestore.LevelStats);
			PendingRestore = null;
		}

		/// <summary>
		/// Keeps the current progress and drops the offer.
		/// </summary>
		public void DiscardRestore()
		{
			PendingRestore = null;
		}
	}
}
