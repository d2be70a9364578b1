namespace Renrebex.ColorSwitch.Messaging
{
    /// <summary>
    /// One message from a friend: "LIFE_GIVE" sends a life, "LIFE_NEEDS" asks for one. The id
    /// names it on the messaging server.
    /// </summary>
    public class CsMessage
    {
        public CsMessage(string id, string type)
        {
            Id = id;
            Type = type;
        }

        public string Id { get; private set; }

        public string Type { get; private set; }
    }
}
