// Stands in for the Unity engine's UI components (UnityEngine.UI, and CanvasGroup): they hold their
// values; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>Groups UI elements under one object.</summary>
    public sealed class CanvasGroup : Behaviour { }
}

namespace UnityEngine.UI
{
    /// <summary>A drawable UI element on a RectTransform.</summary>
    [RequireComponent (typeof (RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        public RectTransform rectTransform => transform as RectTransform;
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
    }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
        public float lineSpacing { get; set; } = 1f;
    }

    /// <summary>A UI element the player can interact with while it is interactable.</summary>
    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class LayoutElement : UIBehaviour
    {
        public float preferredHeight { get; set; } = -1f;
    }
}
