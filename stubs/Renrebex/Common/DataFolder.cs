// Stands in for the servers behind the maker framework's services: reads the files they would
// send from the repo's data/ folder (or the folder named by COLORSWITCH_DATA).
using System;
using System.IO;

namespace Renrebex.Common
{
	internal static class DataFolder
	{
		public static string ReadText (string fileName)
		{
			string folder = Environment.GetEnvironmentVariable ("COLORSWITCH_DATA");
			for (var dir = new DirectoryInfo (AppContext.BaseDirectory); string.IsNullOrEmpty (folder) && dir != null; dir = dir.Parent) {
				if (File.Exists (Path.Combine (dir.FullName, "data", fileName))) {
					folder = Path.Combine (dir.FullName, "data");
				}
			}
			return File.ReadAllText (Path.Combine (folder ?? "data", fileName));
		}
	}
}
