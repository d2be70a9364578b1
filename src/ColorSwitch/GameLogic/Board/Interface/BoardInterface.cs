// The board event files import this namespace; it holds no type yet.
namespace Renrebex.ColorSwitch.GameLogic.Board.Interface
{
}
