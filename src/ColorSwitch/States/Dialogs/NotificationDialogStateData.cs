/*
 * Carries which of three notification messages a dialog shows, plus an opaque object from the
 * scene that opened it. Both values are fixed at construction.
 */
namespace Renrebex.ColorSwitch.States.Dialogs
{
	public class NotificationDialogStateData
	{
		public enum NotificationDialogType
		{
			NoInternetConnection,
			UnableToConnectFacebook,
			ConnectedFacebook
		}

		public NotificationDialogStateData(NotificationDialogType dialogType, object previousSceneData)
		{
			DialogType = dialogType;
			PreviousSceneData = previousSceneData;
		}

		public string Tag
		{
			get
			{
				// Uses the runtime type name, so a derived class reports its own name rather than
				// this one.
				return GetType().Name;
			}
		}

		public NotificationDialogType DialogType { get; private set; }

		public object PreviousSceneData { get; private set; }

		public override string ToString()
		{
			// `string.Format` prints a null `PreviousSceneData` as an empty string.
			return string.Format("[{0}: DialogType={1}, PreviousSceneData={2}]", Tag, DialogType, PreviousSceneData);
		}
	}
}
