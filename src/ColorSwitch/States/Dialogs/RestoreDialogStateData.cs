namespace Renrebex.ColorSwitch.States.Dialogs
{
	/// <summary>
	/// Payload that opens the restore progress dialog.
	/// </summary>
	public class RestoreDialogStateData
	{
	}
}
