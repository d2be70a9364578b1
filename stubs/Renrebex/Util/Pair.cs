// Stands in for the maker framework's Renrebex.Util.Pair: two values held together.
namespace Renrebex.Util
{
	public class Pair<T1, T2>
	{
		public T1 First { get; set; }

		public T2 Second { get; set; }

		public Pair (T1 first, T2 second)
		{
			First = first;
			Second = second;
		}
	}
}
