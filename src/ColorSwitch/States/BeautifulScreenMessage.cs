/*
 * Names the same Beautiful sequence-end message id as displaying complete.
 */
namespace Renrebex.ColorSwitch.States {
    public enum BeautifulScreenMessage {
        DisplayingComplete = Renrebex.MessageEvents.Beautiful.OnSequenceEnd
    }
}
