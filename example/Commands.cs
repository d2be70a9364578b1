using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Renrebex.ColorSwitch.GameLogic;
using Renrebex.ColorSwitch.GameLogic.Block.Controllers;
using Renrebex.ColorSwitch.GameLogic.Board;
using Renrebex.ColorSwitch.GameLogic.Scoring;
using Renrebex.ColorSwitch.Model;
using Renrebex.ColorSwitch.States;
using Renrebex.ColorSwitch.States.Dialogs;
using Renrebex.ColorSwitch.States.Scene;
using Renrebex.ColorSwitch.UI;
using Renrebex.ColorSwitch.UI.Controller.Energy;
using Renrebex.ColorSwitch.UI.Controller.Iap;
using Renrebex.ColorSwitch.UI.LevelTree;
using Renrebex.Logic;
using Renrebex.UI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Renrebex.ColorSwitch.Host
{
    /// <summary>
    /// Turns one input line into what a player's tap would do, runs frames and tells what the
    /// screen shows:
    /// <c>Class.Member [n]</c> posts that message id (n: the level button of display level n, which
    /// does nothing while locked, or on the pre-game and game screens the n-th booster, on the
    /// messages screen the n-th message, in the shop the n-th coin pack; also the message's
    /// IntData0);
    /// <c>&lt;number&gt;</c> posts that literal id; <c>touch &lt;column&gt;</c> touches the board;
    /// <c>frames &lt;n&gt;</c> runs n frames; <c>press Class.Method [argument]</c> presses a button
    /// that calls that method of a shown component.
    /// </summary>
    public static class Commands
    {
        public const float FrameTime = 1f / 30f;
        const int FramesPerLine = 30;

        static readonly string[] LayerNames = Enum.GetNames (typeof (SceneStateManager.StateStackValues));
        internal static Dictionary<string, string> Shown = new Dictionary<string, string> ();

        public static string Run (string line)
        {
            string[] words = line.Trim ().Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words[0] == "press") {
                Press (words[1], words.Length > 2 ? words[2] : null);
                return Frames (FramesPerLine);
            }
            int arg = words.Length > 1 ? int.Parse (words[1], CultureInfo.InvariantCulture) : 0;
            int literal;
            if (words[0] == "frames") {
                return Frames (arg);
            } else if (words[0] == "touch") {
                Touch (arg);
            } else if (int.TryParse (words[0], out literal)) {
                Manager<MessageEventManager>.Instance.Post (literal, arg);
            } else {
                int id = MessageIdOf (words[0]);
                object data = DataFor (id, words.Length > 1 ? arg : (int?) null);
                var button = data as LevelButtonData;
                if (button != null && !button.IsUnlockedOrCurrent) {
                    return "level " + arg + " is locked";
                }
                Manager<MessageEventManager>.Instance.Post (id, arg, 0, 0f, 0f, null, data);
            }
            return Frames (FramesPerLine);
        }

        static string Frames (int frames)
        {
            for (int i = 0; i < frames; i++) {
                EngineHost.RunFrame (FrameTime);
            }
            return Screen ();
        }

        /// <summary>
        /// The id named Class.Member: a constant or enum member of a game type of that simple name.
        /// </summary>
        public static int MessageIdOf (string name)
        {
            int dot = name.LastIndexOf ('.');
            string typeName = name.Substring (0, dot), member = name.Substring (dot + 1);
            foreach (Type type in typeof (Main).Assembly.GetTypes ().Where (t => t.Name == typeName || t.FullName.Replace ('+', '.').EndsWith ("." + typeName))) {
                FieldInfo field = type.GetField (member, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
                if (field != null) {
                    return Convert.ToInt32 (field.GetValue (null));
                }
            }
            throw new ArgumentException ("no message id " + name);
        }

        /// <summary>
        /// What the pressed button carries: in the shop the bundle card's pack, or the n-th coin
        /// pack; under another dialog nothing; else the n-th booster of the pre-game or game screen,
        /// the n-th message cell of the messages screen, or the level tree's button of display
        /// level n when a level button is pressed.
        /// </summary>
        static object DataFor (int id, int? n)
        {
            SceneStateManager states = Manager<SceneStateManager>.Instance;
            if (states.IsLayerActive ((int) SceneStateManager.StateStackValues.IAP)) {
                if (id == Renrebex.MessageEvents.Iap.BuyBundle) {
                    return Field<Renrebex.ColorSwitch.Ui.SequenceMessageEventActionButton> (states.GetActiveStateBehaviour ((int) SceneStateManager.StateStackValues.IAP).GetComponentInChildren<IapBundleController> (true), "PurchaseButton").UserActionData;
                }
                return n == null ? null : Manager<Main>.Instance.PurchaseHelper.CoinPacks[n.Value];
            }
            if (n == null || LayerNames.Where ((name, layer) => layer != (int) SceneStateManager.StateStackValues.SCENE && states.IsLayerActive (layer)).Any ()) {
                return null;
            }
            BoosterManager boosters = Manager<Main>.Instance.BoosterManager;
            SceneStateBehaviour scene = states.GetActiveStateBehaviour ((int) SceneStateManager.StateStackValues.SCENE);
            if (scene is PreGameSceneStateController) {
                return boosters.PreGameBoosters[n.Value];
            }
            if (scene is GamePlaySceneStateController) {
                return boosters.PowerUps[n.Value];
            }
            if (scene is MessagesSceneStateController) {
                return scene.GetComponentInChildren<ScrollViewController> (true)[n.Value];
            }
            if (scene is LevelTreeSceneStateController && id == CSGUIMessages.LEVEL_BUTTON_CLICKED) {
                List<LevelButtonData> buttons = scene.GetComponent<LevelTreeSceneStateUiController> ().LevelButtons;
                if (n < 1 || n > buttons.Count) {
                    throw new ArgumentException ("no level " + n);
                }
                return buttons[n.Value - 1];
            }
            return null;
        }

        /// <summary>
        /// A button that calls a public method, as Unity's button does: the method named
        /// Class.Method of the shown component of that class, with the line's argument if there
        /// is one, else its parameters' defaults.
        /// </summary>
        static void Press (string name, string argument)
        {
            int dot = name.LastIndexOf ('.');
            string typeName = name.Substring (0, dot);
            Component shown = Manager<Main>.Instance.transform.parent.GetComponentsInChildren<MonoBehaviour> ().FirstOrDefault (c => c.GetType ().Name == typeName);
            if (shown == null) {
                throw new ArgumentException (typeName + " is not shown");
            }
            MethodInfo method = shown.GetType ().GetMethod (name.Substring (dot + 1));
            object[] args = method.GetParameters ().Select (p => argument == null ? p.DefaultValue : p.ParameterType.IsEnum ? Enum.Parse (p.ParameterType, argument) : Convert.ChangeType (argument, p.ParameterType, CultureInfo.InvariantCulture)).ToArray ();
            method.Invoke (method.IsStatic ? null : shown, args);
        }

        /// <summary>
        /// A touch at the middle of the board's column, as the player's finger lifts.
        /// </summary>
        static void Touch (int column)
        {
            GameManager game = GameManager.Instance;
            Vector3 point = game.Board.transform.position + new Vector3 (column + 0.5f - game.LevelData.Columns / 2f, 0f, 0f);
            float pixelsPerUnit = UnityEngine.Screen.height / (2f * SceneSetup.CameraSize);
            Vector3 camera = Camera.main.transform.position;
            var eventData = new PointerEventData (null) {
                position = new Vector2 (UnityEngine.Screen.width / 2f + (point.x - camera.x) * pixelsPerUnit, UnityEngine.Screen.height / 2f + (point.y - camera.y) * pixelsPerUnit)
            };
            Manager<Main>.Instance.UiManager.TouchUiMapper.TouchUp (eventData);
        }

        /// <summary>
        /// What the game's HUD holds: the top panel's score, moves and goals, the bucket's block,
        /// the power bar's progress (the bar shows from level 7) and the power-up counts.
        /// </summary>
        static string Hud (GameManager game)
        {
            TopPanelController top = GameUiController.Instance.TopPanelController;
            BottomPanelController bottom = GameUiController.Instance.BottomPanelController;
            return "score " + Field<UnityEngine.UI.Text> (top, "ScoreNumberText").text + ", moves " + Field<UnityEngine.UI.Text> (top, "MovesText").text
                + ", goals " + string.Join (" ", new[] { game.LevelData.Goal1, game.LevelData.Goal2 }.Where (g => g != GoalType.None).Select (g => g + "=" + top.GetGoalValue (g)))
                + ", bucket " + SceneSetup.SpriteShown (Field<BucketController> (GameUiController.Instance.BottomPanelController, "BucketController").BlockCurrent)
                + ", power bar " + Field<BottomPanelData> (GameUiController.Instance.BottomPanelController, "PanelData").PowerBarProgress + (PowerBarUiController.Instance.gameObject.activeSelf ? "" : " (hidden)")
                + ", power-ups" + string.Concat (new[] { "Bomb", "ColorRemover" }.Select (p => " " + Field<UnityEngine.UI.Text> (bottom, p + "CountText").text + (Field<GameObject> (bottom, p + "PowerUp").activeSelf ? "" : " (hidden)")));
        }

        /// <summary>
        /// The board as its block controllers show it, row by row from the top: '.' no block,
        /// '#' a button, '*' a rainbow, else the first letter of the colour (K for pink).
        /// </summary>
        static string Blocks (GameManager game)
        {
            var rows = new List<string> ();
            for (int row = 0; row < game.LevelData.Rows; row++) {
                var line = new StringBuilder ();
                for (int column = 0; column < game.LevelData.Columns; column++) {
                    AbstractBlockController block = game.Board.GetBlockController (new PositionIndex (row, column));
                    line.Append (block == null ? '.' : block.BlockType == BlockType.Button ? '#' : block.Data.ColorType == ColorType.Rainbow ? '*' : ".RYGBPOK"[(int) block.Data.ColorType]);
                }
                rows.Add (line.ToString ());
            }
            return string.Join (" ", rows);
        }

        /// <summary>
        /// The value of a field of the object's own type, serialized or not.
        /// </summary>
        public static T Field<T> (object target, string name)
        {
            return (T) target.GetType ().GetField (name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue (target);
        }

        /// <summary>
        /// The state on each active layer, then the values that changed since the last line (with
        /// the addresses opened, the parts of the legal terms screen shown, the messages screen's
        /// lives count and the menu dialog's toggles).
        /// </summary>
        static string Screen ()
        {
            var text = new StringBuilder ();
            SceneStateManager states = Manager<SceneStateManager>.Instance;
            for (int layer = 0; layer < LayerNames.Length; layer++) {
                if (states.IsLayerActive (layer)) {
                    text.Append (text.Length > 0 ? "  " : "").Append (LayerNames[layer]).Append (": ").Append (states.GetActiveStateBehaviour (layer).GetType ().Name);
                }
            }
            SceneStateBehaviour scene = states.GetActiveStateBehaviour ((int) SceneStateManager.StateStackValues.SCENE);
            var values = new Dictionary<string, string> ();
            values["lives"] = Manager<Main>.Instance.MainGameLogic.Lives.ToString ();
            values["coins"] = CSCurrencyManager.GetBalance ("gc").ToString ();
            values["messages"] = Manager<Main>.Instance.MessagingManager.Messages.Count.ToString ();
            if (Application.OpenedURLs.Count > 0) {
                values["opened"] = string.Join (" ", Application.OpenedURLs);
            }
            var legal = scene as LegalTermsSceneStateController;
            if (legal != null) {
                values["legal terms"] = string.Join (" ", new[] { "LegalOptionsScreen", "PrivoScreen", "EPrivacyScreen" }.Where (screen => Field<GameObject> (legal.UiController, screen).activeSelf));
            }
            var messages = scene as MessagesSceneStateController;
            if (messages != null) {
                values["messages screen lives"] = Field<UnityEngine.UI.Text> (Field<EnergyTextController> (messages.UiController, "EnergyTextController"), "LivesText").text;
            }
            var menuDialog = states.GetActiveStateBehaviour ((int) SceneStateManager.StateStackValues.DIALOGS) as MenuDialogStateController;
            if (menuDialog != null) {
                values["menu dialog"] = string.Join (", ", new[] { "MusicToggle", "SfxToggle" }.Select (toggle => toggle + (Field<Renrebex.ColorSwitch.Ui.SequenceMessageEventActionToggle> (menuDialog.UiController, toggle).IsToggleActive ? " on" : " off")));
            }
            var preGame = scene as PreGameSceneStateController;
            if (preGame != null) {
                values["pre-game level"] = Field<UnityEngine.UI.Text> (preGame.UiController, "LevelText").text;
            }
            GameManager game = GameManager.Instance;
            if (game != null && game.GameData != null && game.BoardLogic != null) {
                values["level"] = game.GameData.DisplayLevel.ToString ();
                values["score"] = game.ScoreManager.Score.ToString ();
                values["moves"] = game.ScoreManager.MovesLeft.ToString ();
                GoalManager goals = game.BoardLogic.GoalManager;
                values["goals"] = string.Join (",", new[] { game.LevelData.Goal1, game.LevelData.Goal2 }.Where (g => g != GoalType.None).Select (g => g + "=" + goals.GoalValue (g) + "/" + goals.IsGoalAchived (g)));
                values["hud"] = Hud (game);
                values["board"] = Blocks (game);
            }
            foreach (KeyValuePair<string, string> value in values) {
                string before;
                if (!Shown.TryGetValue (value.Key, out before) || before != value.Value) {
                    text.Append ("\n  ").Append (value.Key).Append (" = ").Append (value.Value);
                }
            }
            Shown = values;
            return text.ToString ().TrimEnd ();
        }
    }
}
