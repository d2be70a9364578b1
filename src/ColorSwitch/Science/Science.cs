namespace Renrebex.ColorSwitch.Science
{
}
