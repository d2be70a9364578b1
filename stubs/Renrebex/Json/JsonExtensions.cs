// Stands in for the maker framework's Renrebex.Json helpers for SimpleJSON nodes.
using SimpleJSON;

namespace Renrebex.Json
{
	public static class JsonExtensions
	{
		/// <summary>
		/// The node as an array: an array stays as it is, a single value becomes a one-item array,
		/// and a missing node gives null.
		/// </summary>
		public static JSONNode EnsureJsonArray (this JSONNode node)
		{
			if (node == null || node is JSONArray) {
				return node;
			}
			var array = new JSONArray ();
			array.Add (node);
			return array;
		}
	}
}
