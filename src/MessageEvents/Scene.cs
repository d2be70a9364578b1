/*
 * Message-event ids for going to the menu, level tree or game scene, or back.
 */
using Renrebex.Logic;
using Renrebex.UI;

namespace Renrebex.MessageEvents
{
	public class Scene
	{
		public const int Menu = -266398398;

		public const int LevelTree = -1889560769;

		public const int Game = -266581035;

		public const int Back = -266730294;
	}
}
