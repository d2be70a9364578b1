namespace Renrebex.ColorSwitch.DataTransfer
{
}
