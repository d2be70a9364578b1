using System;
using UnityEngine.EventSystems;

namespace Renrebex.ColorSwitch
{
    /// <summary>
    /// The game's touch input.
    /// </summary>
    public class UiManager
    {
        public TouchUiMapper TouchUiMapper { get; private set; } = new TouchUiMapper();
    }

    /// <summary>
    /// Hands each finished touch to the listeners.
    /// </summary>
    public class TouchUiMapper
    {
        public event Action<PointerEventData> OnTouchUp;

        /// <summary>
        /// Called for each touch that ends (the host does Unity's part).
        /// </summary>
        public void TouchUp(PointerEventData eventData)
        {
            if (OnTouchUp != null)
            {
                OnTouchUp(eventData);
            }
        }
    }
}
