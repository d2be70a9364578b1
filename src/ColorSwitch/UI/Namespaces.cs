// Sub-namespace of the game's UI that a scene state imports but takes nothing from.
namespace Renrebex.ColorSwitch.Ui.Panel { }
