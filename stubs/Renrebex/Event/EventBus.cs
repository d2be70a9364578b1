// Stands in for the maker framework's Renrebex.Event.EventBus: listeners by event id, called in
// the order they were added.
using System;
using System.Collections.Generic;

namespace Renrebex.Event
{
	public class EventBus
	{
		readonly Dictionary<int, List<Action<object>>> Listeners = new Dictionary<int, List<Action<object>>> ();

		public void AddListener (int eventId, Action<object> listener)
		{
			List<Action<object>> listeners;
			if (!Listeners.TryGetValue (eventId, out listeners)) {
				listeners = new List<Action<object>> ();
				Listeners[eventId] = listeners;
			}
			listeners.Add (listener);
		}

		public void RemoveListener (int eventId, Action<object> listener)
		{
			List<Action<object>> listeners;
			if (Listeners.TryGetValue (eventId, out listeners)) {
				listeners.Remove (listener);
			}
		}

		public void FireEvent (int eventId, object eventData = null)
		{
			List<Action<object>> listeners;
			if (Listeners.TryGetValue (eventId, out listeners)) {
				foreach (Action<object> listener in listeners.ToArray ()) {
					listener (eventData);
				}
			}
		}
	}
}
