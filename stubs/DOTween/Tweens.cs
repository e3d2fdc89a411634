// Stand-in for DOTween (DG.Tweening): linear tweens of a position or a camera's field of view and
// delayed calls, stepped each frame by a hidden MonoBehaviour (DG.Tweening.Core.DOTweenComponent).
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tweener
    {
        internal readonly UnityEngine.Object target;
        readonly Func<Vector3> getter;
        readonly Action<Vector3> setter;
        readonly Vector3 end;
        readonly bool ignoreTimeScale;
        Vector3 startValue;
        float duration, elapsed;
        bool speedBased, started;
        TweenCallback onComplete;
        internal bool killed;

        internal Tweener(UnityEngine.Object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 end, float duration, bool ignoreTimeScale = false)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.end = end;
            this.duration = duration;
            this.ignoreTimeScale = ignoreTimeScale;
            DOTweenComponent.Instance.tweens.Add(this);
        }

        /// <summary>The duration becomes a speed in units per second.</summary>
        public Tweener SetSpeedBased(bool isSpeedBased = true) { speedBased = isSpeedBased; return this; }

        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }

        /// <summary>Moves one frame on; true once done. A tween whose target was destroyed just stops.</summary>
        internal bool Step()
        {
            if (!(target is null) && !target) return true;
            if (!started)
            {
                started = true;
                startValue = getter?.Invoke() ?? end;
                if (speedBased) duration = Vector3.Distance(startValue, end) / duration;
            }
            elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
            // Progress here is linear, whereas DOTween eases with OutQuad by default.
            if (elapsed < duration) { setter?.Invoke(VectorPlugin.Evaluate(startValue, end, elapsed / duration)); return false; }
            Complete();
            return true;
        }

        internal void Complete()
        {
            setter?.Invoke(end);
            onComplete?.Invoke();
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            new Tweener(target, () => target.position, v => target.position = v, endValue, duration);

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) =>
            new Tweener(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);

        public static Tweener DOFieldOfView(this Camera target, float endValue, float duration) =>
            new Tweener(target, () => new Vector3(target.fieldOfView, 0, 0), v => target.fieldOfView = v.x, new Vector3(endValue, 0, 0), duration);
    }

    public static class DOTween
    {
        /// <summary>Kills every tween; with complete, each first jumps to its end and calls OnComplete.</summary>
        public static int KillAll(bool complete = false) => KillWhere(t => true, complete);

        /// <summary>Kills the tweens of that target only, as KillAll does.</summary>
        public static int Kill(object targetOrId, bool complete = false) => KillWhere(t => ReferenceEquals(t.target, targetOrId), complete);

        static int KillWhere(Predicate<Tweener> match, bool complete)
        {
            Tweener[] all = DOTweenComponent.Instance.tweens.FindAll(match).ToArray();
            DOTweenComponent.Instance.tweens.RemoveAll(match);
            foreach (Tweener t in all) t.killed = true;
            if (complete) foreach (Tweener t in all) t.Complete();
            return all.Length;
        }
    }

    public static class DOVirtual
    {
        public static Tweener DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true) =>
            new Tweener(null, null, null, Vector3.zero, delay, ignoreTimeScale).OnComplete(callback);
    }
}

namespace DG.Tweening.Core
{
    /// <summary>The hidden object that steps the tweens each frame; callbacks may start or kill tweens meanwhile.</summary>
    public class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent instance;
        internal readonly System.Collections.Generic.List<Tweener> tweens = new System.Collections.Generic.List<Tweener>();

        internal static DOTweenComponent Instance
        {
            get
            {
                if (!instance)
                {
                    var go = new GameObject("[DOTween]");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<DOTweenComponent>();
                }
                return instance;
            }
        }

        void Update()
        {
            foreach (Tweener t in tweens.ToArray())
                if (!t.killed && t.Step()) { t.killed = true; tweens.Remove(t); }
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    /// <summary>Linear interpolation of a tween's vector value.</summary>
    public static class VectorPlugin
    {
        public static Vector3 Evaluate(Vector3 from, Vector3 to, float t) => Vector3.Lerp(from, to, t);
    }
}
