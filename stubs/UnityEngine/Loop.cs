// Stands in for the Unity engine's player loop: frames, time, coroutines and the world of scene objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>
    /// Does the engine's part for a host or a test: RunFrame advances time and calls Start, Update,
    /// the coroutines and the pending destroys; Reset empties the world.
    /// </summary>
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject> ();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine> ();
        internal static readonly List<Object> pendingDestroy = new List<Object> ();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo> ();
        static bool resetting;

        /// <summary>Runs one frame of deltaTime seconds.</summary>
        public static void RunFrame (float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.timeD += deltaTime;
            Time.frameCount++;

            List<MonoBehaviour> live = Behaviours ();
            foreach (MonoBehaviour b in live) {
                if (!b.started && b.isActiveAndEnabled) {
                    b.started = true;
                    Send (b, "Start");
                }
            }
            foreach (MonoBehaviour b in live) {
                if (b.started && !b.destroyed && b.isActiveAndEnabled) {
                    Send (b, "Update");
                }
            }
            foreach (Coroutine co in coroutines.ToArray ()) {
                co.Tick ();
            }
            coroutines.RemoveAll (co => co.done);
            FlushDestroy ();
        }

        /// <summary>Destroys every scene object (OnDisable and OnDestroy run) and restarts time.</summary>
        public static void Reset ()
        {
            resetting = true;
            try {
                foreach (GameObject go in objects.Where (o => o.transform.parent == null).ToArray ()) {
                    go.DestroyTree ();
                }
            } finally {
                resetting = false;
            }
            objects.Clear ();
            coroutines.Clear ();
            pendingDestroy.Clear ();
            Time.timeD = 0;
            Time.deltaTime = 0;
            Time.frameCount = 0;
            Application.OpenedURLs.Clear ();
        }

        static List<MonoBehaviour> Behaviours () =>
            objects.SelectMany (go => go.components).OfType<MonoBehaviour> ().ToList ();

        static void FlushDestroy ()
        {
            while (pendingDestroy.Count > 0) {
                Object obj = pendingDestroy[0];
                pendingDestroy.RemoveAt (0);
                Object.DestroyNow (obj);
            }
        }

        /// <summary>Calls the message method by name, as Unity does, private ones included.</summary>
        internal static void Send (Object target, string message)
        {
            Type type = target.GetType ();
            if (!messages.TryGetValue ((type, message), out MethodInfo method)) {
                for (Type t = type; t != null && method == null; t = t.BaseType) {
                    method = t.GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                messages[(type, message)] = method;
            }
            try {
                method?.Invoke (target, null);
            } catch (TargetInvocationException e) {
                if (!resetting) {
                    ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
                }
            }
        }
    }

    /// <summary>Frame time, as set by EngineHost.RunFrame.</summary>
    public static class Time
    {
        internal static double timeD;
        static readonly Stopwatch clock = Stopwatch.StartNew ();

        public static float deltaTime { get; internal set; }
        public static float time => (float) timeD;
        public static float unscaledTime => (float) timeD;
        public static int frameCount { get; internal set; }
        public static float realtimeSinceStartup => (float) clock.Elapsed.TotalSeconds;
    }

    public class YieldInstruction { }

    /// <summary>Suspends a coroutine for the given seconds of game time.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds (float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>A running coroutine: a stack of iterators (nested ones run inside their caller).</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator> ();
        internal bool done;
        double resumeAt;
        int lastFrame;
        Coroutine waitFor;

        internal Coroutine (MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push (routine);
        }

        /// <summary>Resumes once per frame, when what it waits for is over; it stops with its object.</summary>
        internal void Tick ()
        {
            if (done || owner.destroyed || !owner.gameObject.activeInHierarchy) {
                done = true;
                return;
            }
            if ((waitFor != null && !waitFor.done) || Time.timeD < resumeAt || lastFrame == Time.frameCount) {
                return;
            }
            Step ();
        }

        internal void Step ()
        {
            waitFor = null;
            lastFrame = Time.frameCount;
            while (!done) {
                if (!stack.Peek ().MoveNext ()) {
                    stack.Pop ();
                    done = stack.Count == 0;
                    continue;
                }
                object current = stack.Peek ().Current;
                if (current is IEnumerator nested) {
                    stack.Push (nested);
                    continue;
                }
                if (current is WaitForSeconds wait) {
                    resumeAt = Time.timeD + wait.seconds;
                } else if (current is Coroutine other) {
                    waitFor = other;
                }
                return;
            }
        }
    }
}
