// The engine stand-in's entry for the host program, which plays the engine's part: it registers
// the scene builders, feeds input, runs frames and, for the tests, resets everything.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(Object target, float delay)> doomed = new List<(Object, float)>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static int? pendingScene;
        internal static int frameCount;

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>The live scene objects, in creation order.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>What loading scene index builds (the scene files are not written).</summary>
        public static void RegisterScene(int index, Action build) => scenes[index] = build;

        /// <summary>Builds scene index at once, as the engine does for the first scene.</summary>
        public static void LoadFirstScene(int index) => scenes[index]();

        public static void PressKey(KeyCode key) => Input.keysDown.Add(key);

        /// <summary>The left button's state and the pointer for the next frame.</summary>
        public static void SetMouse(bool held, Vector3 position)
        {
            Input.mouseDown = held && !Input.mouseHeld;
            Input.mouseUp = !held && Input.mouseHeld;
            Input.mouseHeld = held;
            Input.mousePosition = position;
        }

        /// <summary>One frame: Start, Update, coroutines and invokes, delayed destroys, a pending scene load.</summary>
        public static void Step(float seconds)
        {
            frameCount++;
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;

            MonoBehaviour[] all = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
            foreach (MonoBehaviour b in all) if (Runs(b) && !b.started) { b.started = true; b.Call("Start"); }
            foreach (MonoBehaviour b in all) if (Runs(b) && b.started) b.Call("Update");
            foreach (MonoBehaviour b in all) if (Runs(b)) b.TickScheduled(Time.deltaTime);

            foreach (var d in doomed.ToArray())
            {
                doomed.Remove(d);
                if (d.delay - Time.deltaTime > 0) doomed.Add((d.target, d.delay - Time.deltaTime));
                else DestroyNow(d.target);
            }
            if (pendingScene is int scene)
            {
                pendingScene = null;
                foreach (GameObject o in objects.ToArray())
                    if (o.transform.parent is null && !o.keepOnLoad) DestroyNow(o);
                scenes[scene]();
            }
            Input.keysDown.Clear();
            Input.mouseDown = Input.mouseUp = false;
        }

        /// <summary>Destroys every object and clears time, input and pending work, for the tests.</summary>
        public static void Reset()
        {
            foreach (GameObject o in objects.ToArray()) if (o.transform.parent is null) DestroyNow(o);
            doomed.Clear();
            pendingScene = null;
            QuitRequested = false;
            Time.time = 0;
            Time.timeScale = 1;
            Input.keysDown.Clear();
            Input.mouseDown = Input.mouseHeld = Input.mouseUp = false;
        }

        static bool Runs(MonoBehaviour b) => b.awoken && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;

        internal static void ScheduleDestroy(Object target, float delay)
        {
            if (target) doomed.Add((target, delay));
        }

        static void DestroyNow(Object target)
        {
            if (!target) return;
            if (target is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) if (!(c is Transform)) DestroyNow(c);
                go.transform.SetParent(null);
                go.transform.destroyed = go.destroyed = true;
                objects.Remove(go);
                return;
            }
            var component = (Component)target;
            if (component is MonoBehaviour b && b.awoken) b.Call("OnDisable");
            component.destroyed = true;
            component.gameObject.components.Remove(component);
        }

        /// <summary>An instance method of the type or its bases, private or public, taking count arguments.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int count)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == count);
                if (m != null) return m;
            }
            return null;
        }
    }
}
