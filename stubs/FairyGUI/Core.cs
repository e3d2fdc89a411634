// Stand-in for FairyGUI's stage, root, timers, tweens, events, controllers and transitions. The
// stage is a hidden MonoBehaviour that steps timers and tweens each frame with Time.deltaTime.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI
{
    public delegate void EventCallback0();
    public delegate void TimerCallback(object param);
    public delegate void GTweenCallback();
    public delegate void PlayCompleteCallback();

    public class Stage : MonoBehaviour
    {
        static Stage instance;
        internal readonly GRoot root = new GRoot();
        internal readonly Timers timers = new Timers();
        internal readonly List<GTweener> tweeners = new List<GTweener>();

        /// <summary>Volume of the UI sounds (button clicks).</summary>
        public float soundVolume { get; set; } = 1f;

        public static Stage inst
        {
            get
            {
                if (!instance)
                {
                    var go = new GameObject("Stage");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<Stage>();
                }
                return instance;
            }
        }

        void Update()
        {
            foreach (GTweener t in tweeners.ToArray())
                if (t.Step(Time.deltaTime)) tweeners.Remove(t);
            timers.Update();
        }
    }

    public class GRoot : GComponent
    {
        internal GRoot() { width = 1080; height = 1920; }

        public static GRoot inst => Stage.inst.root;

        /// <summary>The design size becomes the root's size.</summary>
        public void SetContentScaleFactor(int designResolutionX, int designResolutionY, UIContentScaler.ScreenMatchMode screenMatchMode)
        {
            // The design size is taken as is. FairyGUI instead divides the real screen size by a
            // scale factor, so the two sizes agree only when the aspect ratios match.
            width = designResolutionX;
            height = designResolutionY;
        }
    }

    public class UIContentScaler
    {
        public enum ScreenMatchMode { MatchWidthOrHeight }
    }

    public class Timers
    {
        /// <summary>
        /// Kept as a list, so adding one callback twice runs it twice each frame; FairyGUI's Timers
        /// keep only one entry per callback.
        /// </summary>
        readonly List<TimerCallback> updates = new List<TimerCallback>();

        public static Timers inst => Stage.inst.timers;

        /// <summary>Calls back once every frame until removed.</summary>
        public void AddUpdate(TimerCallback callback) => updates.Add(callback);
        public void Remove(TimerCallback callback) => updates.Remove(callback);

        internal void Update()
        {
            foreach (TimerCallback c in updates.ToArray())
                if (updates.Contains(c)) c(null);
        }
    }

    public static class GTween
    {
        public static GTweener DelayedCall(float delay) => new GTweener(delay, null);
    }

    public class GTweener
    {
        readonly float duration;
        readonly Action<float> apply;
        float elapsed;
        GTweenCallback onComplete;

        internal GTweener(float duration, Action<float> apply)
        {
            this.duration = duration;
            this.apply = apply;
            Stage.inst.tweeners.Add(this);
        }

        public GTweener OnComplete(GTweenCallback callback) { onComplete = callback; return this; }

        internal bool Step(float dt)
        {
            elapsed += dt;
            // Progress here is linear, whereas FairyGUI's tweens default to a quad-out ease.
            apply?.Invoke(Math.Min(1f, duration > 0 ? elapsed / duration : 1f));
            if (elapsed < duration) return false;
            onComplete?.Invoke();
            return true;
        }
    }

    public class EventListener
    {
        readonly List<EventCallback0> callbacks = new List<EventCallback0>();

        public void Add(EventCallback0 callback) => callbacks.Add(callback);

        /// <summary>Replaces every callback with this one.</summary>
        public void Set(EventCallback0 callback)
        {
            callbacks.Clear();
            callbacks.Add(callback);
        }

        /// <summary>Fires the event, as a tap or a change does.</summary>
        public void Call()
        {
            foreach (EventCallback0 c in callbacks.ToArray()) c();
        }
    }

    public class Controller
    {
        int selected;
        public readonly string name;
        public readonly int pageCount;
        public EventListener onChanged { get; } = new EventListener();

        internal Controller(string name, int pageCount)
        {
            this.name = name;
            this.pageCount = pageCount;
        }

        /// <summary>A page out of range throws, as in FairyGUI; a change fires onChanged.</summary>
        public int selectedIndex
        {
            get => selected;
            set
            {
                if (value < 0 || value >= pageCount) throw new ArgumentOutOfRangeException(nameof(value), "Invalid selected index " + value + " of controller " + name);
                if (value == selected) return;
                selected = value;
                onChanged.Call();
            }
        }
    }

    public class Transition
    {
        public readonly string name;
        readonly float time;
        public bool playing { get; private set; }

        internal Transition(string name, float time)
        {
            this.name = name;
            this.time = time;
        }

        public void Play() => Play(null);

        /// <summary>Plays for the transition's time, then calls back.</summary>
        public void Play(PlayCompleteCallback onComplete)
        {
            playing = true;
            // This only waits out the time and animates nothing, unlike FairyGUI, whose
            // transitions change their items' properties while playing.
            GTween.DelayedCall(time).OnComplete(() =>
            {
                playing = false;
                onComplete?.Invoke();
            });
        }
    }
}
