namespace Renrebex.ColorSwitch.Gameplay.Particles
{
}
