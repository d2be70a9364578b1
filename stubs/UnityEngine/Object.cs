// Stands in for the Unity engine: objects, game objects, components, behaviours and the transform
// hierarchy, with Unity's messages (Awake, OnEnable, Start, OnDisable, OnDestroy) called by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Base of everything the engine owns; a destroyed object compares equal to null.</summary>
    public class Object
    {
        public virtual string name { get; set; }

        internal bool destroyed;

        static bool Alive (Object o) => !(o is null) && !o.destroyed;

        public static bool operator == (Object a, Object b) => Alive (a) || Alive (b) ? ReferenceEquals (a, b) : true;
        public static bool operator != (Object a, Object b) => !(a == b);
        public override bool Equals (object o) => o is Object other ? this == other : o is null && !Alive (this);
        public override int GetHashCode () => base.GetHashCode ();
        public override string ToString () => name + " (" + GetType ().Name + ")";

        /// <summary>
        /// A copy of the object. A game object (or a component's) is copied with its components and
        /// children, each component member-wise (a script's unserialized fields fresh), with
        /// references into the copied tree pointed at the copies; then Awake and OnEnable run if the copy is active.
        /// </summary>
        public static T Instantiate<T> (T original) where T : Object => (T) Instantiate ((Object) original, null);

        /// <summary>The copy is placed under parent, keeping its local position.</summary>
        public static T Instantiate<T> (T original, Transform parent) where T : Object => (T) Instantiate ((Object) original, parent);

        static Object Instantiate (Object original, Transform parent)
        {
            GameObject go = (original as GameObject) ?? (original as Component)?.gameObject;
            if (go == null) {
                Object copy = original.CloneObject ();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object> ();
            GameObject clone = go.CloneTree (map, parent);
            foreach (Component c in map.Values.OfType<Component> ()) {
                c.RemapFields (map);
            }
            clone.name = go.name + "(Clone)";
            if (clone.activeInHierarchy) {
                clone.ActivateTree (true);
            }
            return map[original];
        }

        /// <summary>Member-wise copy; types holding arrays copy them.</summary>
        internal virtual Object CloneObject () => (Object) MemberwiseClone ();

        /// <summary>Destroys the object at the end of the current frame.</summary>
        public static void Destroy (Object obj)
        {
            if (obj != null) {
                EngineHost.pendingDestroy.Add (obj);
            }
        }

        internal static void DestroyNow (Object obj)
        {
            if (obj is GameObject go) {
                go.DestroyTree ();
            } else if (obj is Component c) {
                // A Transform is destroyed here like any other component. Unity refuses to destroy
                // a Transform and leaves the object unchanged.
                c.DestroyComponent (true);
            } else if (obj != null) {
                obj.destroyed = true;
            }
        }
    }

    /// <summary>A scene object: holds components and a Transform.</summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component> ();
        private Transform transformInternal;

        public GameObject (string name)
        {
            this.name = name;
            activeSelf = true;
            transformInternal = new Transform ();
            Attach (transformInternal);
            EngineHost.objects.Add (this);
        }

        public Transform transform => transformInternal;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get; private set; }
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive (bool value)
        {
            if (activeSelf == value) {
                return;
            }
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) {
                ActivateTree (!was);
            }
        }

        public T AddComponent<T> () where T : Component => (T) AddComponent (typeof (T));

        /// <summary>Adds the component (and the ones it requires); Awake and OnEnable run now if the object is active.</summary>
        public Component AddComponent (Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes<RequireComponent> (true)) {
                if (GetComponent (req.requiredComponent) == null) {
                    AddComponent (req.requiredComponent);
                }
            }
            var c = (Component) Activator.CreateInstance (type, true);
            if (c is Transform t) {
                // A RectTransform takes the place of the plain Transform.
                t.localPosition = transform.localPosition;
                t.localRotation = transform.localRotation;
                t.localScale = transform.localScale;
                ReplaceTransform (t);
            } else {
                Attach (c);
            }
            if (activeInHierarchy) {
                c.Activate (true);
            }
            return c;
        }

        internal void Attach (Component c)
        {
            c.gameObjectInternal = this;
            components.Add (c);
        }

        void ReplaceTransform (Transform t)
        {
            Transform old = transformInternal;
            t.gameObjectInternal = this;
            t.parentInternal = old.parentInternal;
            t.children = old.children;
            foreach (Transform child in t.children) {
                child.parentInternal = t;
            }
            if (t.parentInternal != null) {
                t.parentInternal.children[t.parentInternal.children.IndexOf (old)] = t;
            }
            components[components.IndexOf (old)] = t;
            transformInternal = t;
        }

        public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
        public Component GetComponent (Type type) => components.FirstOrDefault (type.IsInstanceOfType);

        public T GetComponentInChildren<T> (bool includeInactive = false) => GetComponentsInChildren<T> (includeInactive).FirstOrDefault ();

        public T[] GetComponentsInChildren<T> (bool includeInactive = false)
        {
            var found = new List<T> ();
            CollectInChildren (found, includeInactive);
            return found.ToArray ();
        }

        void CollectInChildren<T> (List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) {
                return;
            }
            found.AddRange (components.OfType<T> ());
            foreach (Transform child in transform.children) {
                child.gameObject.CollectInChildren (found, includeInactive);
            }
        }

        /// <summary>Runs Awake/OnEnable (or OnDisable) on every component whose active state changed.</summary>
        internal void ActivateTree (bool active)
        {
            foreach (Component c in components.ToArray ()) {
                if (!c.destroyed) {
                    c.Activate (active);
                }
            }
            foreach (Transform child in transform.children.ToArray ()) {
                if (child.gameObject.activeSelf) {
                    child.gameObject.ActivateTree (active);
                }
            }
        }

        internal GameObject CloneTree (Dictionary<Object, Object> map, Transform parent)
        {
            var clone = new GameObject (name) { tag = tag, layer = layer, activeSelf = activeSelf };
            map[this] = clone;
            foreach (Component c in components) {
                Component copy = c.CloneComponent ();
                if (copy is Transform t) {
                    t.parentInternal = null;
                    t.children = new List<Transform> ();
                    clone.ReplaceTransform (t);
                } else {
                    clone.Attach (copy);
                }
                map[c] = copy;
            }
            clone.transform.parentInternal = parent;
            parent?.children.Add (clone.transform);
            foreach (Transform child in transform.children) {
                child.gameObject.CloneTree (map, clone.transform);
            }
            return clone;
        }

        /// <summary>OnDisable, then OnDestroy on every component of the object and its children.</summary>
        internal void DestroyTree ()
        {
            if (destroyed) {
                return;
            }
            if (activeInHierarchy) {
                ActivateTree (false);
            }
            transform.parentInternal?.children.Remove (transform);
            transform.parentInternal = null;
            DestroyDisabled ();
        }

        void DestroyDisabled ()
        {
            destroyed = true;
            foreach (Transform child in transform.children.ToArray ()) {
                child.gameObject.DestroyDisabled ();
            }
            foreach (Component c in components.ToArray ()) {
                c.DestroyComponent (false);
            }
            EngineHost.objects.Remove (this);
        }
    }

    /// <summary>Something attached to a GameObject.</summary>
    public class Component : Object
    {
        internal GameObject gameObjectInternal;
        internal bool awoken;

        public GameObject gameObject => gameObjectInternal;
        public Transform transform => gameObjectInternal.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T> () => gameObject.GetComponent<T> ();
        public T GetComponentInChildren<T> (bool includeInactive = false) => gameObject.GetComponentInChildren<T> (includeInactive);
        public T[] GetComponentsInChildren<T> (bool includeInactive = false) => gameObject.GetComponentsInChildren<T> (includeInactive);

        internal virtual void Activate (bool active)
        {
            if (active && !awoken) {
                awoken = true;
                EngineHost.Send (this, "Awake");
            }
        }

        internal Component CloneComponent ()
        {
            // MemberwiseClone leaves the copy sharing with the original every list, array or other
            // reference a copied field holds. Unity builds new serialized collections for the
            // clone. Unity also gives public fields marked NonSerialized, and public fields of
            // types it cannot serialize, their initial values, while this stub copies them.
            var copy = (Component) MemberwiseClone ();
            copy.awoken = false;
            copy.ResetClone ();
            // As Unity constructs the copy, a script's fields it does not serialize keep their initial values.
            object fresh = Activator.CreateInstance (GetType (), true);
            for (Type t = GetType (); t.Namespace?.StartsWith ("UnityEngine") != true; t = t.BaseType) {
                foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if (f.IsInitOnly || (!f.IsPublic && f.GetCustomAttribute<SerializeField> () == null)) {
                        f.SetValue (copy, f.GetValue (fresh));
                    }
                }
            }
            return copy;
        }

        internal virtual void ResetClone () { }

        /// <summary>Points fields that refer into the copied hierarchy at the copies.</summary>
        internal void RemapFields (Dictionary<Object, Object> map)
        {
            for (Type t = GetType (); t != typeof (Component); t = t.BaseType) {
                foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    object v = f.GetValue (this);
                    if (v is Object o && map.TryGetValue (o, out Object copy)) {
                        f.SetValue (this, copy);
                    } else if (v is Object[] arr && arr.Any (e => e is not null && map.ContainsKey (e))) {
                        var copyArr = (Object[]) arr.Clone ();
                        for (int i = 0; i < copyArr.Length; i++) {
                            if (copyArr[i] is not null && map.TryGetValue (copyArr[i], out Object ce)) {
                                copyArr[i] = ce;
                            }
                        }
                        f.SetValue (this, copyArr);
                    }
                }
            }
        }

        internal void DestroyComponent (bool disable)
        {
            if (destroyed) {
                return;
            }
            if (disable && gameObject.activeInHierarchy) {
                Activate (false);
            }
            if (awoken) {
                EngineHost.Send (this, "OnDestroy");
            }
            destroyed = true;
            gameObject.components.Remove (this);
        }
    }

    /// <summary>A component that can be switched on and off.</summary>
    public class Behaviour : Component
    {
        private bool enabledInternal = true;

        public bool enabled {
            get => enabledInternal;
            set {
                if (enabledInternal == value) {
                    return;
                }
                enabledInternal = value;
                if (awoken && gameObject.activeInHierarchy) {
                    EngineHost.Send (this, value ? "OnEnable" : "OnDisable");
                }
            }
        }

        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;

        internal override void Activate (bool active)
        {
            base.Activate (active);
            if (enabled && awoken && !destroyed) {
                EngineHost.Send (this, active ? "OnEnable" : "OnDisable");
            }
        }
    }

    /// <summary>A script: gets Start before its first Update, Update every frame, and runs coroutines.</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal override void ResetClone ()
        {
            started = false;
        }

        public Coroutine StartCoroutine (IEnumerator routine)
        {
            // The coroutine starts here even on an inactive object. Its first step runs at once,
            // and a later Tick drops it. Unity refuses to start a coroutine on an inactive object
            // and returns null without running any of it.
            var co = new Coroutine (this, routine);
            EngineHost.coroutines.Add (co);
            co.Step ();
            return co;
        }
    }

    /// <summary>An asset object that lives outside the scene.</summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T> () where T : ScriptableObject
        {
            var so = (T) Activator.CreateInstance (typeof (T), true);
            so.name = "";
            EngineHost.Send (so, "Awake");
            EngineHost.Send (so, "OnEnable");
            return so;
        }
    }

    /// <summary>Position, rotation and scale, and the parent/children hierarchy.</summary>
    public class Transform : Component
    {
        internal Transform parentInternal;
        internal List<Transform> children = new List<Transform> ();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        /// <summary>
        /// parent has no setter in this stub. In Unity, assigning parent acts like SetParent(value)
        /// and keeps the world position.
        /// </summary>
        public Transform parent => parentInternal;

        /// <summary>
        /// lossyScale, TransformPoint and InverseTransformPoint are internal here, while Unity
        /// makes them public.
        /// </summary>
        internal Vector3 lossyScale => parent == null ? localScale : Vector3.Scale (parent.lossyScale, localScale);

        public Quaternion rotation {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value;
        }

        public Vector3 position {
            get => parent == null ? localPosition : parent.TransformPoint (localPosition);
            set => localPosition = parent == null ? value : parent.InverseTransformPoint (value);
        }

        internal Vector3 TransformPoint (Vector3 p) => position + rotation * Vector3.Scale (lossyScale, p);

        internal Vector3 InverseTransformPoint (Vector3 p)
        {
            Vector3 s = lossyScale;
            Vector3 v = Quaternion.Inverse (rotation) * (p - position);
            return new Vector3 (v.x / s.x, v.y / s.y, v.z / s.z);
        }

        public void SetParent (Transform newParent) => SetParent (newParent, true);

        /// <summary>Moves under newParent; OnEnable/OnDisable run when that changes the active state.</summary>
        public void SetParent (Transform newParent, bool worldPositionStays)
        {
            if (newParent == parentInternal) {
                return;
            }
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            bool was = gameObject.activeInHierarchy;
            parentInternal?.children.Remove (this);
            parentInternal = newParent;
            newParent?.children.Add (this);
            if (worldPositionStays) {
                position = pos;
                rotation = rot;
                Vector3 ps = newParent == null ? Vector3.one : newParent.lossyScale;
                localScale = new Vector3 (scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
            }
            if (was != gameObject.activeInHierarchy) {
                gameObject.ActivateTree (!was);
            }
        }
    }

    /// <summary>The transform of a UI element.</summary>
    public class RectTransform : Transform
    {
        /// <summary>
        /// anchoredPosition and sizeDelta are plain stored values here. Unity derives them from the
        /// anchors, pivot and position, so there moving the transform changes them, but in this
        /// stub it does not.
        /// </summary>
        public Vector2 anchoredPosition { get; set; }
        public Vector2 sizeDelta { get; set; }
    }
}
