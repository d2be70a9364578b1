using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Renrebex.Audio;
using Renrebex.Common;
using Renrebex.ColorSwitch.Debug;
using Renrebex.ColorSwitch.GameLogic;
using Renrebex.ColorSwitch.GameLogic.Block;
using Renrebex.ColorSwitch.GameLogic.Block.Controllers;
using Renrebex.ColorSwitch.GameLogic.Board;
using Renrebex.ColorSwitch.Gameplay.Audio;
using Renrebex.ColorSwitch.Pool;
using Renrebex.ColorSwitch.States.Dialogs;
using Renrebex.ColorSwitch.States.Scene;
using Renrebex.ColorSwitch.Tutorial;
using Renrebex.ColorSwitch.UI;
using Renrebex.ColorSwitch.UI.Controller.Iap;
using Renrebex.Graphics.Util.Pool;
using Renrebex.UI;
using Renrebex.Logic;
using Renrebex.Util;
using Starlite.Raven;
using UnityEngine;

namespace Renrebex.ColorSwitch.Host
{
    /// <summary>
    /// Builds what the game's scene file would hold: the managers and Main, one GameObject per
    /// scene state with its UI controller, the game with its board, the game UI, the pools, and
    /// the camera. The scene's prefab contents stand in as blank placeholders: every empty
    /// serialized reference gets a child object of its type.
    /// </summary>
    public static class SceneSetup
    {
        /// <summary>
        /// The board's columns are one world unit wide, centred on the board; the camera shows
        /// 2 * CameraSize world units over the screen's height.
        /// </summary>
        public const float CameraSize = 10f;

        const int WireDepth = 4;
        const int SpriteSize = 32;
        /// <summary>
        /// Placeholder sprites are made for pin, box and undertile counts up to this.
        /// </summary>
        const int MaxLayers = 5;
        const int ArrayLength = 3;

        static readonly Dictionary<Type, Component> Shared = new Dictionary<Type, Component> ();
        static BlockTextures Art;
        static Transform Prefabs;

        /// <summary>
        /// Empties the world, reads the saved user prefs, starts offline (online when
        /// COLORSWITCH_NETWORK is "on"), builds the scene and runs frames until the menu shows.
        /// </summary>
        public static void Build ()
        {
            EngineHost.Reset ();
            UserPrefs.Reload ();
            Shared.Clear ();
            Commands.Shown.Clear ();
            AppPlugin.IsNetworkAvailable = Environment.GetEnvironmentVariable ("COLORSWITCH_NETWORK") == "on";
            AppPlugin.IsInBackground = false;

            var scene = new GameObject ("Scene");
            scene.SetActive (false);
            Prefabs = new GameObject ("Prefabs").transform;
            Prefabs.SetParent (scene.transform, false);
            Prefabs.gameObject.SetActive (false);

            var managers = new GameObject ("Main");
            managers.transform.SetParent (scene.transform, false);
            foreach (Type type in new[] { typeof (SceneStateManager), typeof (MessageEventManager), typeof (GameAudioManager), typeof (TutorialManager), typeof (AudioEventManager), typeof (Main) }) {
                managers.AddComponent (type);
            }
            Add<PoolManager> (scene.transform, "PoolManager");
            foreach (Type type in new[] { typeof (DebugController), typeof (CSHomeDebugSettings), typeof (GUIVersionInfo) }) {
                Add (managers.transform, type.Name, type);
            }

            Camera camera = Add<Camera> (scene.transform, "Main Camera");
            camera.gameObject.tag = "MainCamera";
            camera.orthographicSize = CameraSize;
            camera.transform.position = new Vector3 (0f, 0f, -10f);

            GameManager game = Add<GameManager> (scene.transform, "Game");
            game.Board = Add<BoardController> (game.transform, "Board");
            game.Board.gameObject.AddComponent<BoxCollider> ().size = new Vector3 (CSLevelData.MaxColumns, CSLevelData.MaxRows, 1f);
            Add<GameUiController> (scene.transform, "GameUi");
            managers.GetComponent<Main> ().Pools = Add<CSPoolManager> (scene.transform, "Pools");

            // The states sit under Main, which registers them.
            foreach (Type type in typeof (Main).Assembly.GetTypes ().Where (IsState)) {
                Component state = Add (managers.transform, type.Name, type);
                Type ui = UiType (type);
                if (ui != null && !ui.IsAbstract) {
                    state.gameObject.AddComponent (ui);
                }
                if (state is GamePlaySceneStateController) {
                    Set (state, "GameCamera", camera);
                }
            }

            // The menu's legal links open the addresses that the legal terms screen opens.
            var menu = managers.GetComponentInChildren<MenuSceneStateUiController> (true);
            Set (menu, "EULAUrl", "http://company.example/eula/");
            Set (menu, "PrivacyPolicyUrl", "http://company.example/privacy-policy/");

            // The shop has a slot for each of the seven coin packs, and its bundle card a row for
            // each of the six kinds of bundle item.
            var shop = managers.GetComponentInChildren<IapDialogStateUiController> (true);
            Set (shop, "IapOptionControllers", Slots<IapOptionController> (shop, "IapOptionControllers", 7));
            var bundle = (IapBundleController) Create (shop, "IapBundleController", typeof (IapBundleController), 0);
            Set (bundle, "BundleItemLabels", Slots<RichText> (bundle, "BundleItemLabels", 6));
            Set (shop, "IapBundleController", bundle);

            foreach (Component component in Shared.Values.ToArray ().Concat (managers.GetComponentsInChildren<Component> (true))) {
                Wire (component, 0);
            }

            CSPoolManager pools = managers.GetComponent<Main> ().Pools;
            Set (pools.BlocksPoolManager, "BlocksProps", typeof (Main).Assembly.GetTypes ().Where (t => typeof (AbstractBlockController).IsAssignableFrom (t) && !t.IsAbstract)
                .Select (t => new BlockControllersProps { BlockPrefab = (AbstractBlockController) Create (pools, t.Name, t, 0) }).ToArray ());
            Set (pools.SequencesPoolManager, "SequencesPrefabProps", Enum.GetValues<SequenceType> ().Select (type => {
                var holder = (RavenSequenceHolder) Create (pools, type.ToString (), typeof (RavenSequenceHolder), 0);
                holder.SequenceType = type;
                return new RavenSequenceHolderProps { SequencePrefab = holder };
            }).ToArray ());
            PlaceholderArt (scene.transform);

            // The moves sequence's event track shows the moves left.
            TopPanelController topPanel = ((GameUiController) Shared[typeof (GameUiController)]).TopPanelController;
            var moves = Commands.Field<RavenSequence> (topPanel, "MovesSequence");
            moves.e_OnEndDelegate = sequence => topPanel.SeqUpdateMoves ();

            // The life dialog's refill and unlimited sequences close it as they end; in the game
            // board layout they also restart the level. Each refill sequence plays in its own layout.
            var life = managers.GetComponentInChildren<LifePurchaseDialogStateController> (true);
            var gameBoard = Commands.Field<GameObject> (life.UiController, "GameBoardRefill");
            foreach (string name in new[] { "RefillLivesSequence", "UnlimitedRefillLivesSequence", "GameBoardRefillLivesSequence", "GameBoardFriendsRefillLivesSequence" }) {
                Commands.Field<RavenSequence> (life.UiController, name).e_OnEndDelegate = sequence => {
                    if (gameBoard.activeSelf) {
                        life.CloseDialogAnimatedFromRestart ();
                    } else {
                        life.CloseDialogAnimated ();
                    }
                };
            }
            foreach (var (sequence, layout) in new[] { ("RefillLivesSequence", "LevelTreeRefill"), ("GameBoardRefillLivesSequence", "GameBoardRegularRefill"), ("GameBoardFriendsRefillLivesSequence", "GameBoardFriendsRefill") }) {
                Commands.Field<RavenSequence> (life.UiController, sequence).transform.SetParent (Commands.Field<GameObject> (life.UiController, layout).transform, false);
            }

            scene.SetActive (true);
            for (int i = 0; i < 10 && !(Manager<SceneStateManager>.Instance.GetActiveStateBehaviour ((int) SceneStateManager.StateStackValues.SCENE) is MenuSceneStateController); i++) {
                EngineHost.RunFrame (Commands.FrameTime);
            }
            // The level tree pages through every world of the universe that Main loaded.
            Set (managers.GetComponentInChildren<LevelTreeSceneStateUiController> (true), "WorldCount", Manager<Main>.Instance.LevelManager.Universe.Worlds.Count);
        }

        /// <summary>
        /// The block art stands in as a blank atlas with one cell for each sprite name that
        /// BlockTextures looks up, and a quad mesh; every block renderer gets both.
        /// </summary>
        static void PlaceholderArt (Transform root)
        {
            var names = new List<string> (Enum.GetNames<ExtraSpriteType> ());
            foreach (BlockType block in Enum.GetValues<BlockType> ()) {
                names.AddRange (Enum.GetValues<ColorType> ().Select (color => block + (color == ColorType.None ? "" : color.ToString ())));
            }
            for (int n = 0; n <= MaxLayers; n++) {
                names.AddRange (new[] { "Undertile" + n, "Pin" + n, "Box" + n });
            }
            int perRow = (int) Math.Ceiling (Math.Sqrt (names.Count));
            var atlas = new Texture2D (perRow * SpriteSize, perRow * SpriteSize);
            Sprite[] sprites = names.Select ((name, i) => {
                Sprite sprite = Sprite.Create (atlas, new Rect (i % perRow * SpriteSize, i / perRow * SpriteSize, SpriteSize, SpriteSize), new Vector2 (0.5f, 0.5f));
                sprite.name = name;
                return sprite;
            }).ToArray ();
            Art = new BlockTextures { Atlas = atlas, GlowAtlas = atlas, Sprites = sprites, GlowSprites = sprites };
            var quad = new Mesh { uv = new Vector2[4] };
            foreach (BlockRenderer renderer in root.GetComponentsInChildren<BlockRenderer> (true)) {
                Set (renderer, "BlockTextures", Art);
                Set (renderer, "SourceMesh", quad);
            }
        }

        /// <summary>
        /// The name of the placeholder sprite whose UVs the renderer's mesh holds.
        /// </summary>
        public static string SpriteShown (BlockRenderer renderer)
        {
            Vector4 uvs = renderer.GetMeshUVs ();
            return Art.Sprites.First (sprite => Math.Abs (sprite.rect.x / Art.Atlas.width - uvs.x) < 1e-4f && Math.Abs (sprite.rect.y / Art.Atlas.height - uvs.z) < 1e-4f).name;
        }

        static bool IsState (Type type)
        {
            return typeof (SceneStateBehaviour).IsAssignableFrom (type) && type.Namespace.StartsWith ("Renrebex.ColorSwitch") && !type.IsAbstract && !type.ContainsGenericParameters;
        }

        /// <summary>
        /// The UI controller type of a StateControllerBehaviour.
        /// </summary>
        static Type UiType (Type type)
        {
            for (Type t = type; t != null; t = t.BaseType) {
                if (t.IsGenericType && t.GetGenericTypeDefinition () == typeof (StateControllerBehaviour<,>)) {
                    return t.GetGenericArguments ()[0];
                }
            }
            return null;
        }

        static T Add<T> (Transform parent, string name) where T : Component
        {
            return (T) Add (parent, name, typeof (T));
        }

        static Component Add (Transform parent, string name, Type type)
        {
            var go = new GameObject (name);
            go.transform.SetParent (parent, false);
            Component component = type == typeof (Transform) ? go.transform : go.AddComponent (type);
            Shared.TryAdd (type, component);
            return component;
        }

        static T[] Slots<T> (Component owner, string name, int count) where T : Component
        {
            return Enumerable.Range (0, count).Select (i => (T) Create (owner, name + i, typeof (T), 0)).ToArray ();
        }

        static void Set (object target, string field, object value)
        {
            target.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue (target, value);
        }

        /// <summary>
        /// Fills every empty serialized reference of the component: a shared scene object of the
        /// field's type if there is one, else a new child (for pooled prefabs, under the inactive
        /// prefab holder), and goes on into the new children's own references.
        /// </summary>
        static void Wire (Component component, int depth)
        {
            if (depth > WireDepth || component.GetType ().Namespace.StartsWith ("UnityEngine")) {
                return;
            }
            for (Type t = component.GetType (); t != typeof (MonoBehaviour) && t != typeof (Component) && t != null; t = t.BaseType) {
                foreach (FieldInfo field in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if ((!field.IsPublic && field.GetCustomAttribute<SerializeField> () == null) || field.GetValue (component) != null) {
                        continue;
                    }
                    Type type = field.FieldType;
                    if (type.IsArray && CanCreate (type.GetElementType ())) {
                        Array array = Array.CreateInstance (type.GetElementType (), ArrayLength);
                        for (int i = 0; i < ArrayLength; i++) {
                            array.SetValue (Create (component, field.Name + i, type.GetElementType (), depth), i);
                        }
                        field.SetValue (component, array);
                    } else if (CanCreate (type)) {
                        field.SetValue (component, Create (component, field.Name, type, depth));
                    }
                }
            }
        }

        /// <summary>
        /// Unity objects, and the [Serializable] plain classes that Unity's serializer fills in.
        /// </summary>
        static bool CanCreate (Type type)
        {
            if (type.IsDefined (typeof (SerializableAttribute), false) && type.IsClass && !type.IsArray && type != typeof (string) && !typeof (UnityEngine.Object).IsAssignableFrom (type)) {
                return !type.IsAbstract && !type.IsGenericType && type.GetConstructor (Type.EmptyTypes) != null;
            }
            return typeof (UnityEngine.Object).IsAssignableFrom (type) && !type.IsAbstract && !typeof (ScriptableObject).IsAssignableFrom (type)
                && (typeof (Component).IsAssignableFrom (type) || type == typeof (GameObject) || type.GetConstructor (Type.EmptyTypes) != null);
        }

        static object Create (Component owner, string name, Type type, int depth)
        {
            Component shared = Shared.Values.FirstOrDefault (type.IsInstanceOfType);
            if (shared != null && type != typeof (Transform) && type != typeof (Camera)) {
                return shared;
            }
            if (type == typeof (GameObject)) {
                var go = new GameObject (name);
                go.transform.SetParent (owner.transform, false);
                return go;
            }
            if (!typeof (Component).IsAssignableFrom (type)) {
                return Activator.CreateInstance (type);
            }
            Transform parent = typeof (PoolObject).IsAssignableFrom (type) ? Prefabs : owner.transform;
            var child = new GameObject (name);
            child.transform.SetParent (parent, false);
            Component component = type == typeof (Transform) ? child.transform : child.AddComponent (type);
            // A type with a static Instance is one object in the scene.
            if (type.GetMember ("Instance", BindingFlags.Public | BindingFlags.Static).Length > 0) {
                Shared.TryAdd (type, component);
            }
            Wire (component, depth + 1);
            return component;
        }
    }
}
