// Stands in for the maker framework's Renrebex.Util.CollectionUtils: null-safe counts.
using System.Collections.Generic;

namespace Renrebex.Util
{
	public static class CollectionUtils
	{
		public static int Count<T> (ICollection<T> collection)
		{
			return collection == null ? 0 : collection.Count;
		}

		public static int Count<TKey, TValue> (IDictionary<TKey, TValue> dictionary)
		{
			return dictionary == null ? 0 : dictionary.Count;
		}
	}
}
