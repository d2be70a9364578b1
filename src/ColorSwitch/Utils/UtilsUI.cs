using UnityEngine;

namespace Renrebex.ColorSwitch.Utils
{
    /// <summary>
    /// Looks the layers up by name on every access; a name missing from the project layers gives
    /// -1.
    /// </summary>
    public static class UtilsUI
    {
        /** Layer where mini boards and boards are rendered. */
        public static int LayerBoard
        {
            get
            {
                return LayerMask.NameToLayer("Board");
            }
        }

        /** Layer where overlay and popups are rendered. */
        public static int LayerOverlay
        {
            get
            {
                return LayerMask.NameToLayer("Overlay");
            }
        }
    }
}
