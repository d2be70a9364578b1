/*
 * Keeps the chosen O7Log log level in UserPrefs and applies it again on Init. SetDebugLogLevel
 * applies the level at once and then stores it, and reading falls back to INFO when nothing is
 * stored.
 */
using Renrebex.ColorSwitch.GameLogic;
using Renrebex.Util;
using UnityEngine;

namespace Renrebex.ColorSwitch.GameLogic
{
	public class DebugController : MonoBehaviour
	{
		/* CONST
		 * --------------------------------------------*/
		private const string Tag = "DebugController";

		public const string LogLevelKey = "colorSwitch.LogLevelKey";
		const string ShowBoardMeshKey = "colorSwitch.ShowBoardMeshKey";
		const string ShowGlassKey = "colorSwitch.ShowGlassKey";
		const string ShowBoardDebugKey = "colorSwitch.ShowBoardDebugKey";
		const string TimeScaleKey = "colorSwitch.TimeScale";

		public static void SetDebugLogLevel(O7Log.LogLevel logLevel)
		{
			O7Log.Level = logLevel;
			UserPrefs.SetInt(LogLevelKey, (int)logLevel);
			UserPrefs.SaveDelayed();
		}

		public static O7Log.LogLevel GetDebugLogLevel()
		{
			// The level is saved as the enum's integer value, so reordering LogLevel would change
			// what stored numbers mean.
			return (O7Log.LogLevel)UserPrefs.GetInt(LogLevelKey, (int)O7Log.LogLevel.INFO);
		}

		public void Init()
		{
			O7Log.Level = GetDebugLogLevel();
		}
	}
}
