namespace Renrebex.ColorSwitch.Cloud
{
}
