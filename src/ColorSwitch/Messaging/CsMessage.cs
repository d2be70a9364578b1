namespace Renrebex.ColorSwitch.Messaging
{
    /// <summary>
    /// One message from a friend: "LIFE_GIVE" sends a life, "LIFE_NEEDS" asks for one.
    /// </summary>
    public class CsMessage
    {
        public CsMessage(string type)
        {
            Type = type;
        }

        public string Type { get; private set; }
    }
}
