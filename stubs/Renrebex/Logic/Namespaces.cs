// Stands in for sub-namespaces of the maker framework's Renrebex.Logic that the game imports but
// takes nothing from.
namespace Renrebex.Logic.AppState { }

namespace Renrebex.Logic.Messaging { }

namespace Renrebex.Logic.Observer { }

namespace Renrebex.Logic.ViewStates { }
