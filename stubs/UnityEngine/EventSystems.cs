// Stands in for the Unity engine's event system: UI behaviours, pointer data and handler interfaces.
// Nothing dispatches pointer events by itself: the host builds a PointerEventData and calls the handler.
namespace UnityEngine.EventSystems
{
    /// <summary>Base of UI components; subclasses override Unity's messages.</summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake () { }
        protected virtual void OnEnable () { }
    }

    public class EventSystem : UIBehaviour { }

    public class BaseEventData
    {
        public BaseEventData (EventSystem eventSystem) { }
    }

    /// <summary>A touch or click, at a screen position in pixels.</summary>
    public class PointerEventData : BaseEventData
    {
        public Vector2 position { get; set; }

        public PointerEventData (EventSystem eventSystem) : base (eventSystem) { }
    }

    public interface IEventSystemHandler { }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick (PointerEventData eventData);
    }
}
