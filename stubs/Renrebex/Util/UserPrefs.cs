// Stands in for the maker framework's Renrebex.Util.UserPrefs: key/value user preferences kept in
// a JSON file (path from the COLORSWITCH_PREFS environment variable, else colorswitch-prefs.json in
// the temp folder).
using System;
using System.Globalization;
using System.IO;
using SimpleJSON;

namespace Renrebex.Util
{
	public static class UserPrefs
	{
		static JSONClass Prefs;

		static string FilePath {
			get {
				string path = Environment.GetEnvironmentVariable ("COLORSWITCH_PREFS");
				return string.IsNullOrEmpty (path) ? Path.Combine (Path.GetTempPath (), "colorswitch-prefs.json") : path;
			}
		}

		static JSONClass Loaded {
			get {
				if (Prefs == null) {
					Prefs = File.Exists (FilePath) ? JSONNode.Parse (File.ReadAllText (FilePath)).AsObject : null;
					Prefs = Prefs ?? new JSONClass ();
				}
				return Prefs;
			}
		}

		public static int GetInt (string key, int defaultValue)
		{
			JSONNode node = Loaded[key];
			return node == null ? defaultValue : node.AsInt;
		}

		public static void SetInt (string key, int value)
		{
			Loaded[key] = new JSONData (value.ToString (CultureInfo.InvariantCulture), false);
		}

		public static DateTime GetDateTime (string key, DateTime defaultValue)
		{
			JSONNode node = Loaded[key];
			return node == null ? defaultValue : DateTime.Parse (node.Value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
		}

		public static void SetDateTime (string key, DateTime value)
		{
			Loaded[key] = value.ToString ("o", CultureInfo.InvariantCulture);
		}

		public static JSONNode GetJson (string key, JSONNode defaultValue)
		{
			JSONNode node = Loaded[key];
			return node == null ? defaultValue : node;
		}

		/// <summary>
		/// A null node removes the key.
		/// </summary>
		public static void SetJson (string key, JSONNode value)
		{
			if (value == null) {
				Remove (key);
			} else {
				Loaded[key] = value;
			}
		}

		public static void Remove (string key)
		{
			Loaded.Remove (key);
		}

		/// <summary>
		/// Writes the preferences to the file.
		/// </summary>
		public static void SaveDelayed ()
		{
			File.WriteAllText (FilePath, Loaded.ToString ());
		}

		/// <summary>
		/// Forgets what is held in memory, so the next read is from the file, as at an app start.
		/// </summary>
		public static void Reload ()
		{
			Prefs = null;
		}

		/// <summary>
		/// Forgets every preference and deletes the file (for tests).
		/// </summary>
		public static void Clear ()
		{
			Prefs = new JSONClass ();
			File.Delete (FilePath);
		}
	}
}
