/*
 * Carries the inputs for the life purchase dialog: the current life count, whether a restart
 * button is enabled, the purchase options and the scene type the dialog was opened from.
 */
using Renrebex.ColorSwitch.Model;
using System;
using System.Collections.Generic;

namespace Renrebex.ColorSwitch.States.Dialogs {
    public class LifePurchaseDialogStateData {
        public int Lives;
        public bool EnableRestartButton;
        public Type OriginSceneType;
        public List<LifePurchaseData> LifePurchaseOptions;

        public LifePurchaseDialogStateData(int lives, bool enableRestartButton, List<LifePurchaseData> lifePurchaseOptions, Type originSceneType) {
            Lives = lives;
            EnableRestartButton = enableRestartButton;
            LifePurchaseOptions = lifePurchaseOptions;
            OriginSceneType = originSceneType;
        }
        public string Tag {
            get { return GetType().Name; }
        }
        /// <summary>
        /// Logs only Tag, Lives and EnableRestartButton; Tag is the runtime type name, so a
        /// subclass reports its own name.
        /// </summary>
        public override string ToString() {
            return string.Format("[{0}: Lives={1}, EnableRestartButton={2}]", Tag, Lives, EnableRestartButton);
        }
    }
}
