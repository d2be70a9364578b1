/*
 * Debug panel for the home screen that remembers the debug button's starting x position, moves the
 * button between that spot and a fixed menu spot, and closes the debug GUI before jumping to
 * chosen worlds.
 */
namespace Renrebex
{
    using Renrebex.Devel.O7Debug;
    using Renrebex.Logic;

    public class CSHomeDebugSettings : HomeDebugSettings
    {
        public UnityEngine.Transform DBGBtnTransform;

        /// <summary>
        /// Set once in Start. Until then it holds 0, so repositioning earlier moves the button to x
        /// 0.
        /// </summary>
        private float OriginalDbgBtnPosition;

        // Use this for initialization
        protected void Start()
        {
            OriginalDbgBtnPosition = DBGBtnTransform.localPosition.x;

            RepositionDebugButtons();
        }

        public void SkipToWorld11()
        {
            CloseGUIDebug();
            Manager<ColorSwitch.Main>.Instance.LevelManager.DebugWorld11();
        }

        public void SkipToWorld16()
        {
            CloseGUIDebug();
            Manager<ColorSwitch.Main>.Instance.LevelManager.DebugWorld16();
        }

        public void RepositionDebugButtons(bool inMenu = false)
        {
            UnityEngine.Vector3 tempPosition = this.DBGBtnTransform.localPosition;
            // Only x changes, and y and z stay as they are. With inMenu true x becomes -220.
            tempPosition.x = inMenu == false ? OriginalDbgBtnPosition : -220;
            this.DBGBtnTransform.localPosition = tempPosition;
        }
    }
}
