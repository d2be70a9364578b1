// Stands in for the maker framework's Renrebex.Logic.MessageEventManager: buttons and states post
// message ids here, and the scene state manager hands them to the active states.
using System.Collections.Generic;

namespace Renrebex.Logic
{
	public class MessageEventManager : Manager<MessageEventManager>
	{
		readonly List<MessageEvent> Queue = new List<MessageEvent> ();

		/// <summary>
		/// Queues the message. The queue is delivered in the order posted by this manager's next
		/// Update; a message posted while the queue is delivered waits for the following one.
		/// </summary>
		public void Post (int eventId, int intData0 = 0, int intData1 = 0, float floatData0 = 0f, float floatData1 = 0f, object objectData0 = null, object objectData1 = null, object userData = null)
		{
			Queue.Add (Create (eventId, intData0, objectData1, userData));
		}

		public void Post (uint eventId)
		{
			Post ((int) eventId);
		}

		/// <summary>
		/// Delivers the message at once, before this call returns.
		/// </summary>
		public void PostNow (int eventId, int intData0)
		{
			Deliver (Create (eventId, intData0, null, null));
		}

		void Update ()
		{
			MessageEvent[] posted = Queue.ToArray ();
			Queue.Clear ();
			foreach (MessageEvent msgEvent in posted) {
				Deliver (msgEvent);
			}
		}

		static MessageEvent Create (int eventId, int intData0, object objectData1, object userData)
		{
			return new MessageEvent {
				EventId = eventId,
				IntData0 = intData0,
				ObjectData1 = objectData1,
				UserData = userData
			};
		}

		static void Deliver (MessageEvent msgEvent)
		{
			if (Manager<SceneStateManager>.Instance != null) {
				Manager<SceneStateManager>.Instance.DeliverMessage (msgEvent);
			}
		}
	}
}
