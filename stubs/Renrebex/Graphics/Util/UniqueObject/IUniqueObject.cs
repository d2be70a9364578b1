// Stands in for the maker framework's Renrebex.Graphics.Util.UniqueObject.IUniqueObject.
namespace Renrebex.Graphics.Util.UniqueObject
{
	/// <summary>
	/// An object with an index unique among its kind.
	/// </summary>
	public interface IUniqueObject
	{
	}
}
