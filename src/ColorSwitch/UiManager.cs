using System;
using Renrebex.ColorSwitch.Utils;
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
    /// Hands each finished touch to the listeners, but for one under an open dialog, which the
    /// dialog's blocker stops.
    /// </summary>
    public class TouchUiMapper
    {
        public event Action<PointerEventData> OnTouchUp;

        /// <summary>
        /// Called for each touch that ends (the host does Unity's part).
        /// </summary>
        public void TouchUp(PointerEventData eventData)
        {
            if (OnTouchUp != null && !SceneStateUtils.IsAnyDialogOpen)
            {
                OnTouchUp(eventData);
            }
        }
    }
}
