/*
 * Message-event ids for the menu: back, close, play, settings, exit game, and the on and off
 * switches for music and sound.
 */
using Renrebex.UI;
using Renrebex.Logic;

namespace Renrebex.MessageEvents
{
	public class Menu
	{
		public const int Back = 431380375;

		public const int Close = 489152840;

		public const int ExitGame = 607335648;

		public const int MusicOff = -720645190;

		public const int MusicOn = -1824361932;

		public const int Play = 431807972;

		public const int Settings = -129878317;

		public const int SoundOff = 178133136;

		public const int SoundOn = -964085090;
	}
}
