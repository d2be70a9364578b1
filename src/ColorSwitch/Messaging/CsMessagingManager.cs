using System.Collections.Generic;
using Renrebex.ColorSwitch.GameLogic;
using Renrebex.Event;
using Renrebex.Gameplay.Messaging;
using SimpleJSON;

namespace Renrebex.ColorSwitch.Messaging
{
    /// <summary>
    /// The user's messages from friends, synced with the messaging server.
    /// </summary>
    public class CsMessagingManager
    {
        public IList<CsMessage> Messages { get; private set; } = new List<CsMessage>();

        public MessagingServer Server { private get; set; }
        public EventBus EventBus { private get; set; }
        public MainGameLogic MainGameLogic { private get; set; }

        /// <summary>
        /// Replaces Messages with a new list of the server's messages and fires messagesReceived
        /// with it.
        /// </summary>
        public void SyncMessages()
        {
            List<CsMessage> messages = new List<CsMessage>();
            foreach (JSONNode message in Server.GetMessages())
            {
                messages.Add(new CsMessage(message["id"].Value, message["type"].Value));
            }
            Messages = messages;
            EventBus.FireEvent(CsMessagingEvents.messagesReceived, Messages);
        }

        /// <summary>
        /// Takes the life the message carries; MainGameLogic keeps lives at most MaxLives.
        /// </summary>
        public void AcceptLife(CsMessage message)
        {
            Answer(message);
            MainGameLogic.AddLives(1);
        }

        /// <summary>
        /// Sends the friend the life they asked for.
        /// </summary>
        public void SendLife(CsMessage message)
        {
            Answer(message);
        }

        private void Answer(CsMessage message)
        {
            Server.Answer(message.Id);
            Messages.Remove(message);
        }
    }
}
