using Renrebex.Logic;
using Starlite.Raven;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Renrebex.ColorSwitch.Ui
{
    /// <summary>
    /// A button that plays its click sequence and then posts its action. The event id is the hash
    /// code of the action string, and the button's data goes out as ObjectData1.
    /// </summary>
    public class SequenceMessageEventActionButton : Selectable, IPointerClickHandler
    {
        [SerializeField]
        protected string ClickGameAction;
        [SerializeField]
        protected RavenSequence ClickSequence;

        /// <summary>
        /// Data the click posts, for example the pack a purchase button buys.
        /// </summary>
        public object UserActionData;

        protected object MessageEventData
        {
            get { return UserActionData; }
        }

        protected PointerEventData LastPointerEventData { get; private set; }

        /// <summary>
        /// Ignored while inactive or not interactable. Without a click sequence the action is
        /// posted during the click; with one, when the sequence ends.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData pointerEventData)
        {
            if (!isActiveAndEnabled || !interactable)
            {
                return;
            }

            LastPointerEventData = pointerEventData;
            if (ClickSequence == null)
            {
                FireActionClick();
                return;
            }

            ClickSequence.e_OnEndDelegate = (RavenSequence sequence) => FireActionClick();
            ClickSequence.Play(true, false);
        }

        protected virtual bool FireActionClick()
        {
            DoPostWithData(ClickGameAction.GetHashCode(), MessageEventData, LastPointerEventData);

            return true;
        }

        protected void DoPostWithData(int eventId, object data, PointerEventData pointerEventData)
        {
            Manager<MessageEventManager>.Instance.Post(eventId, 0, 0, 0f, 0f, null, data, pointerEventData);
        }
    }
}
