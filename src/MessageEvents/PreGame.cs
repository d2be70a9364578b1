/*
 * Holds the single EquipBooster message-event id, grouped under PreGame.
 */
using Renrebex.Logic;
using Renrebex.UI;

namespace Renrebex.MessageEvents
{
	public class PreGame
	{
		public const int EquipBooster = -1586553830;
	}
}
