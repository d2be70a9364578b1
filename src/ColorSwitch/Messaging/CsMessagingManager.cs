using System;
using System.Collections.Generic;

namespace Renrebex.ColorSwitch.Messaging
{
    /// <summary>
    /// The user's messages from friends, synced with the messaging server.
    /// </summary>
    public class CsMessagingManager
    {
        public IList<CsMessage> Messages { get; private set; } = new List<CsMessage>();

        public void SyncMessages()
        {
            throw new NotImplementedException("issue 6");
        }

        public void AcceptLife(CsMessage message)
        {
            throw new NotImplementedException("issue 6");
        }

        public void SendLife(CsMessage message)
        {
            throw new NotImplementedException("issue 6");
        }
    }
}
