// Stands in for the maker framework's Renrebex.Util.StringUtils: collections as text.
using System.Collections.Generic;

namespace Renrebex.Util
{
	public static class StringUtils
	{
		/// <summary>
		/// Joins the items' texts with the delimiter; a null collection gives "null".
		/// </summary>
		public static string CollectionToDelimitedString<T> (IEnumerable<T> collection, string delimiter)
		{
			return collection == null ? "null" : string.Join (delimiter, collection);
		}

		public static string CollectionToCommaDelimitedString<T> (IEnumerable<T> collection)
		{
			return CollectionToDelimitedString (collection, ", ");
		}
	}
}
