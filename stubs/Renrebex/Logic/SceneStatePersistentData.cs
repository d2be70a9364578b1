// Stands in for the maker framework's Renrebex.Logic.SceneStatePersistentData, the data type
// parameter of the state controllers.
namespace Renrebex.Logic
{
	public class SceneStatePersistentData
	{
	}
}
