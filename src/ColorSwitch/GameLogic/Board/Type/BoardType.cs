// The board event files import this namespace; it holds no type yet. Inside
// Renrebex.ColorSwitch.GameLogic.Board.* the simple name Type now means this namespace.
namespace Renrebex.ColorSwitch.GameLogic.Board.Type
{
}
