/*
 * Same id as MessageEventIds.INVITE_FRIENDS, the invite button's message.
 */
namespace Renrebex.ColorSwitch.States {
    public static class GenericPackageMessages {
        public const int INVITE_FRIENDS_MESSAGE = MessageId.INVITE_BUTTON;
    }
}
