/*
 * Message-event ids for buying a booster and for the end of the buy sequence.
 */
using Renrebex.Logic;
using Renrebex.UI;

namespace Renrebex.MessageEvents
{
	public class BoosterPurchase
	{
		public const int Buy = 896538600;

		public const int BuySequenceEnded = -1042004879;
	}
}
