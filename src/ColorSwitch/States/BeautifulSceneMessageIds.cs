/*
 * Gives the Beautiful sequence-end message id a fill-up animation name.
 */
namespace Renrebex.ColorSwitch.States {
    public enum BeautifulSceneMessageIds {
        MSG_FILL_UP_COMPLETE_ANIMATION_DONE = Renrebex.MessageEvents.Beautiful.OnSequenceEnd
    }
}
