namespace Renrebex.ColorSwitch.Audio
{
}
