// Stands in for the maker framework's Renrebex.Util.Collection dictionary helpers.
using System.Collections.Generic;

namespace Renrebex.Util.Collection
{
	public static class DictionaryExtensions
	{
		/// <summary>
		/// The value for the key, or the default (null) when the key is missing.
		/// </summary>
		public static TValue GetValue<TKey, TValue> (this Dictionary<TKey, TValue> dictionary, TKey key)
		{
			TValue value;
			dictionary.TryGetValue (key, out value);
			return value;
		}
	}
}
