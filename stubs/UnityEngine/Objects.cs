// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour). Plain C# objects; EngineHost runs their life cycle frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Destroyed flags drive the null checks below, cloning copies components and wakes them with
    /// their object, and each MonoBehaviour keeps its own coroutines and repeating invokes, which
    /// EngineHost ticks once a frame.
    /// </summary>
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null and converts to false.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Gives the name alone, whereas Unity's ToString adds the type in brackets.
        /// </summary>
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

        public static Object Instantiate(Object original)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject copy = source.Clone();
            return original is GameObject ? copy : copy.GetComponent(original.GetType());
        }

        public static void Destroy(Object obj, float t = 0f) => EngineHost.ScheduleDestroy(obj, t);

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).keepOnLoad = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        readonly bool isAsset;
        bool active = true;

        public Transform transform { get; }
        public string tag { get; set; } = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }

        /// <summary>An asset object (a loaded prefab) lives outside the scene: no life cycle.</summary>
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            transform = new Transform { gameObject = this, name = name };
            components.Add(transform);
            if (!asset) EngineHost.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only wakes components through Awake; unlike Unity, no OnEnable or OnDisable is called
        /// when the object turns on or off.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (activeInHierarchy) WakeAll();
        }

        void WakeAll()
        {
            foreach (Component c in components.ToArray()) (c as MonoBehaviour)?.Wake();
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.active) child.gameObject.WakeAll();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component c = Attach((Component)Activator.CreateInstance(type, true));
            if (!isAsset && activeInHierarchy) (c as MonoBehaviour)?.Wake();
            return c;
        }

        Component Attach(Component c)
        {
            c.gameObject = this;
            c.name = name;
            // Unity's serializer gives public array and List<> fields an empty value.
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.GetValue(c) != null) continue;
                if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t && !c.destroyed) return t;
            return default;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        /// <summary>Calls the named method, private or public, on each component that has it.</summary>
        public void SendMessage(string methodName, object value)
        {
            // A message that no component handles is dropped silently, whereas Unity by default
            // logs an error for it.
            foreach (Component c in components.ToArray())
                EngineHost.FindMethod(c.GetType(), methodName, 1)?.Invoke(c, new[] { value });
        }

        /// <summary>A copy of this object: all components first, then their Awake.</summary>
        internal GameObject Clone()
        {
            // Child objects are not copied and fields are copied shallowly, so lists and object
            // references still point at the original's, unlike Unity's Instantiate.
            var copy = new GameObject(name + "(Clone)") { tag = tag, active = false };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.localEulerAngles = transform.localEulerAngles;
            foreach (Component c in components)
                if (!(c is Transform)) copy.Attach(c.CopyForClone());
            copy.SetActive(active);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component CopyForClone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting it calls no OnEnable or OnDisable, as Unity's would.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        List<Routine> routines = new List<Routine>();
        List<Repeat> repeats = new List<Repeat>();

        class Routine { public IEnumerator body; public float wait; public int startFrame; }
        class Repeat { public MethodInfo method; public float next, rate; }

        internal override Component CopyForClone()
        {
            var copy = (MonoBehaviour)base.CopyForClone();
            copy.awoken = copy.started = false;
            copy.routines = new List<Routine>();
            copy.repeats = new List<Repeat>();
            return copy;
        }

        internal void Wake()
        {
            if (awoken) return;
            awoken = true;
            Call("Awake");
        }

        internal void Call(string method) => EngineHost.FindMethod(GetType(), method, 0)?.Invoke(this, null);

        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Routine { body = routine, startFrame = EngineHost.frameCount };
            if (Advance(r)) routines.Add(r);
        }

        public void StopAllCoroutines() => routines.Clear();

        static bool Advance(Routine r)
        {
            if (!r.body.MoveNext()) return false;
            // Any other yielded value, an IEnumerator included, waits just one frame, whereas
            // Unity runs a yielded IEnumerator as a nested coroutine and waits for it to finish.
            r.wait = r.body.Current is WaitForSeconds w ? w.seconds : 0f;
            return true;
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            repeats.Add(new Repeat { method = EngineHost.FindMethod(GetType(), methodName, 0), next = time, rate = repeatRate });
        }

        /// <summary>One frame of this behaviour's coroutines and repeating invokes.</summary>
        internal void TickScheduled(float dt)
        {
            foreach (Repeat r in repeats.ToArray())
            {
                r.next -= dt;
                if (r.next > 0) continue;
                r.next += r.rate;
                r.method.Invoke(this, null);
                if (destroyed) return;
            }
            foreach (Routine r in routines.ToArray())
            {
                if (r.startFrame == EngineHost.frameCount) continue;
                if (r.wait > 0 && (r.wait -= dt) > 0) continue;
                if (!Advance(r)) routines.Remove(r);
                if (destroyed) return;
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
