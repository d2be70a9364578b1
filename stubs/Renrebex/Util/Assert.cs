// Stands in for the maker framework's Renrebex.Util.Assert: a failed check throws.
using System;

namespace Renrebex.Util
{
	public static class Assert
	{
		public static void IsTrue (bool condition)
		{
			IsTrue (condition, "Assertion failed");
		}

		public static void IsTrue (bool condition, string format, params object[] args)
		{
			if (!condition) {
				throw new InvalidOperationException (args.Length > 0 ? string.Format (format, args) : format);
			}
		}

		public static void NotNull (object value, string name)
		{
			IsTrue (value != null, name + " is null");
		}

		public static void NotNull (object value, string tag, string format, params object[] args)
		{
			IsTrue (value != null, tag + ": " + format, args);
		}
	}
}
