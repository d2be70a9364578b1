namespace Renrebex.ColorSwitch
{
    /// <summary>
    /// Offers the push notification subscription. There is no push service here, so the offer
    /// never opens.
    /// </summary>
    public class PushManager
    {
        public void TryToOpenSubscribeToPushDialog()
        {
        }
    }
}
