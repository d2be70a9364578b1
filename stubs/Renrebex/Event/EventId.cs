// Stands in for the maker framework's Renrebex.Event.EventId: event bus ids of the framework's
// services.
namespace Renrebex.Event
{
	public static class EventId
	{
		const int GridBase = 0x47520000;

		public const int HRLE_CONFIG_UPDATED = 0x484C0001;

		/// <summary>
		/// The event bus id of a grid event.
		/// </summary>
		public static int Grid (int gridEvent)
		{
			return GridBase + gridEvent;
		}
	}
}
