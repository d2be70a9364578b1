// Stands in for the maker framework's Renrebex.Common.AppSession: the app's first start time, kept
// in the user prefs.
using System;
using Renrebex.Util;

namespace Renrebex.Common
{
	public class AppSession
	{
		const string FirstStartTimeKey = "AppSession.FirstStartTime";

		public DateTime FirstStartTime {
			get {
				DateTime firstStart = UserPrefs.GetDateTime (FirstStartTimeKey, DateTime.MinValue);
				if (firstStart == DateTime.MinValue) {
					firstStart = DateTime.UtcNow;
					UserPrefs.SetDateTime (FirstStartTimeKey, firstStart);
					UserPrefs.SaveDelayed ();
				}
				return firstStart;
			}
		}
	}
}
