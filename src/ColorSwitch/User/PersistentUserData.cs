namespace Renrebex.ColorSwitch.User
{
	/// <summary>
	/// Helpers of the saved user data: a level position packed into one string "world.stage.level".
	/// </summary>
	public static class PersistentUserData
	{
		public static string EncodeLevel(int world, int stage, int level)
		{
			return string.Format("{0}.{1}.{2}", world, stage, level);
		}

		/// <summary>
		/// A value that is not three numbers decodes as 0, 0, 0.
		/// </summary>
		public static void DecodeLevel(string value, out int world, out int stage, out int level)
		{
			world = 0;
			stage = 0;
			level = 0;
			string[] parts = (value ?? string.Empty).Split('.');
			if (parts.Length != 3 || !int.TryParse(parts[0], out world) || !int.TryParse(parts[1], out stage) || !int.TryParse(parts[2], out level))
			{
				world = 0;
				stage = 0;
				level = 0;
			}
		}
	}
}
