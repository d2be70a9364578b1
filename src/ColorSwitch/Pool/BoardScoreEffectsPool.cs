/*
 * Pool of BoardScoreEffect objects whose pooling behaviour comes entirely from AbstractPool.
 */
using Renrebex.ColorSwitch.GameLogic.Effects;

namespace Renrebex.ColorSwitch.Pool
{
	public class BoardScoreEffectsPool : AbstractPool<BoardScoreEffect>
	{
		public BoardScoreEffectsPool()
		{
		}
	}
}
