// Stands in for the game's messaging server (Renrebex.Gameplay.Messaging): the inbox of messages
// from friends is read from data/messages.json once and then kept in memory; an answered message
// leaves it.
using System.Collections.Generic;
using Renrebex.Common;
using SimpleJSON;

namespace Renrebex.Gameplay.Messaging
{
	public class MessagingServer
	{
		readonly List<JSONNode> Inbox = new List<JSONNode> ();

		public MessagingServer ()
		{
			JSONArray messages = JSONNode.Parse (DataFolder.ReadText ("messages.json"))["messages"].AsArray;
			for (int i = 0; i < messages.Count; i++) {
				Inbox.Add (messages[i]);
			}
		}

		/// <summary>
		/// The messages waiting, each with an "id" and a "type".
		/// </summary>
		public IList<JSONNode> GetMessages ()
		{
			return Inbox.AsReadOnly ();
		}

		/// <summary>
		/// Removes the message: its life was accepted, or a life was sent back for it.
		/// </summary>
		public void Answer (string messageId)
		{
			Inbox.RemoveAll (message => message["id"].Value == messageId);
		}
	}
}
