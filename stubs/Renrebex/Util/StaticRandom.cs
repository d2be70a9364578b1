// Stands in for the maker framework's Renrebex.Util.StaticRandom: one shared random generator.
using System;

namespace Renrebex.Util
{
	public static class StaticRandom
	{
		static readonly Random Random = new Random ();

		public static int Next (int maxValue)
		{
			return Random.Next (maxValue);
		}

		public static int Next (int minValue, int maxValue)
		{
			return Random.Next (minValue, maxValue);
		}

		public static double NextDouble ()
		{
			return Random.NextDouble ();
		}
	}
}
