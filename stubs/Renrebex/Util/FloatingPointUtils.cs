// Stands in for the maker framework's Renrebex.Util.FloatingPointUtils: comparison with a tolerance.
using System;

namespace Renrebex.Util
{
	public static class FloatingPointUtils
	{
		const double Tolerance = 1e-6;

		public static bool AreAlmostEqual (double a, double b)
		{
			return Math.Abs (a - b) <= Tolerance * Math.Max (1.0, Math.Max (Math.Abs (a), Math.Abs (b)));
		}
	}
}
