using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Renrebex.Audio;
using Renrebex.ColorSwitch.GameLogic;
using Renrebex.ColorSwitch.GameLogic.Board;
using Renrebex.ColorSwitch.Gameplay.Audio;
using Renrebex.ColorSwitch.Pool;
using Renrebex.ColorSwitch.States.Scene;
using Renrebex.ColorSwitch.Tutorial;
using Renrebex.Graphics.Util.Pool;
using Renrebex.Logic;
using Renrebex.Util;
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
        const int ArrayLength = 3;

        static readonly Dictionary<Type, Component> Shared = new Dictionary<Type, Component> ();
        static Transform Prefabs;

        /// <summary>
        /// Empties the world and the user prefs, builds the scene and runs frames until the menu
        /// shows.
        /// </summary>
        public static void Build ()
        {
            EngineHost.Reset ();
            UserPrefs.Clear ();
            Shared.Clear ();

            var scene = new GameObject ("Scene");
            scene.SetActive (false);
            Prefabs = new GameObject ("Prefabs").transform;
            Prefabs.SetParent (scene.transform, false);
            Prefabs.gameObject.SetActive (false);

            var managers = new GameObject ("Main");
            managers.transform.SetParent (scene.transform, false);
            foreach (Type type in new[] { typeof (SceneStateManager), typeof (MessageEventManager), typeof (PoolManager), typeof (GameAudioManager), typeof (TutorialManager), typeof (AudioEventManager), typeof (Main) }) {
                managers.AddComponent (type);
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

            foreach (Component component in Shared.Values.ToArray ().Concat (managers.GetComponentsInChildren<Component> (true))) {
                Wire (component, 0);
            }

            scene.SetActive (true);
            for (int i = 0; i < 10 && !(Manager<SceneStateManager>.Instance.GetActiveStateBehaviour (0) is MenuSceneStateController); i++) {
                EngineHost.RunFrame (1f / 30f);
            }
        }

        static bool IsState (Type type)
        {
            return typeof (SceneStateBehaviour).IsAssignableFrom (type) && !type.IsAbstract && !type.ContainsGenericParameters;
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

        static bool CanCreate (Type type)
        {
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
            Wire (component, depth + 1);
            return component;
        }
    }
}
