namespace Renrebex.ColorSwitch.Promo.News
{
}
