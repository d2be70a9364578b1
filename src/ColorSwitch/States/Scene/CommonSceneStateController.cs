/*
 * Base scene controller that catches the menu settings message, fires the settings-scene trigger
 * with no user data and marks the message handled. Every other message goes to the base handler.
 */
using Holoville.HOTween;
using Renrebex.Common;
using Renrebex.Logic;
using Renrebex.Logic.SceneStateMachineInternal;
using UnityEngine;
using Renrebex.ColorSwitch.States.Dialogs;
using Renrebex.Logic.TutorialSM.Enum;
using Renrebex.ColorSwitch.GameLogic.Board;
using Renrebex.ColorSwitch.Model;
using Renrebex.ColorSwitch.Tutorial;
using Renrebex.ColorSwitch.UI;
using Renrebex.ColorSwitch.Gameplay.Audio;
using Spine;
using Renrebex.Util;
using UnityEngine.UI;
using Renrebex.ColorSwitch.Gameplay.Particles;
using Renrebex.ColorSwitch.Utils;
using Renrebex.ColorSwitch.Storyboard;
using Renrebex.ColorSwitch.States.Scene;

namespace Renrebex.ColorSwitch.States.Scene {
    /// <summary>
    /// Generic scene state base: the menu's settings button opens the settings scene. D must be
    /// SceneStatePersistentData with a parameterless constructor.
    /// </summary>
    public class CommonSceneStateController<T, D> : StateControllerBehaviour<T, D> where D : SceneStatePersistentData, new() where T : StateControllerUiBehaviour
    {
        public override bool OnMessageEvent(MessageEvent msgEvent)
        {
            // This check runs before the base handler, so subclasses that delegate to
            // base.OnMessageEvent keep this behaviour unless they consume Menu.Settings
            // themselves.
            if (msgEvent.EventId == MessageEvents.Menu.Settings) {
                Manager<SceneStateManager>.Instance.SetParameterIntTrigger(MainSmController.Type, SceneStateMachine.SettingsScene, null);
                return true;
            }
            return base.OnMessageEvent(msgEvent);
        }
    }
}
