/*
 * Message-event ids for the age gate: OK, privacy policy, and the pressed, released and cancel
 * events for the up and down arrows.
 */
using Renrebex.Logic;
using Renrebex.UI;

namespace Renrebex.MessageEvents
{
	public class AgeGate
	{
		public const int OK = 32957377;

		public const int ArrowUpPressed = 1144831363;

		public const int ArrowUpReleased = 1854993404;

		public const int ArrowUpCancel = -73601799;

		public const int ArrowDownPressed = -300158308;

		public const int ArrowDownReleased = 9986563;

		public const int ArrowDownCancel = 988164288;

		public const int PrivacyPolicy = 1253872565;
	}
}
