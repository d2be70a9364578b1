// Stands in for the maker framework's Renrebex.Logic.MessageEvent: one posted message, an id with
// the data its sender attached.
namespace Renrebex.Logic
{
	public class MessageEvent
	{
		public int EventId;
		public int IntData0;
		public object ObjectData1;
		public object UserData;
	}
}
