// Stand-in for DOTween (DG.Tweening): tweens, sequences, eases, their settings and controls, and the hidden updater.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, InQuart, OutQuart, InOutQuart, InBack, OutBack, InOutBack, InElastic }
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum PathType { Linear, CatmullRom }
    public enum RotateMode { Fast, FastBeyond360, LocalAxisAdd }

    public class DOTween
    {
        public static Sequence Sequence() => Updater.Add(new Sequence());
        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
            => Tweener.Float(null, getter, setter, endValue, duration);
        /// <summary>
        /// Matches only tweens whose target is the argument. This stub has no ids, while DOTween's
        /// Pause also matches a tween's id.
        /// </summary>
        public static int Pause(object targetOrId) => Updater.ForTarget(targetOrId, t => t.Pause());
    }

    // Steps every top-level tween once a frame; made on the first tween, on a hidden object.
    class Updater : MonoBehaviour
    {
        static Updater inst;
        readonly List<Tween> tweens = new List<Tween>();
        internal static T Add<T>(T t) where T : Tween
        {
            if (inst == null)
            {
                var go = new GameObject("[DOTween]") { hideFlags = HideFlags.HideAndDontSave };
                inst = go.AddComponent<Updater>();
            }
            inst.tweens.Add(t);
            return t;
        }
        internal static void Remove(Tween t) => inst?.tweens.Remove(t);
        internal static int ForTarget(object target, Action<Tween> act)
        {
            var hit = inst == null ? new List<Tween>() : inst.tweens.FindAll(t => t.target == target);
            hit.ForEach(act);
            return hit.Count;
        }
        void Update()
        {
            foreach (var t in tweens.ToArray())
                try { t.Tick(); } catch (Exception e) { Debug.LogException(e); t.Kill(); }
        }
    }

    public abstract class Tween
    {
        public Action onComplete;
        internal Action onKill;
        internal object target;
        internal float duration, delay, waited, pos;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool playing = true, backwards, complete, killed, started, autoKill = true, unscaled;
        internal float Full => loops < 0 ? float.PositiveInfinity : duration * loops;
        internal abstract void Goto(float p);
        internal virtual void Reset() { pos = waited = 0; complete = false; }
        internal void Tick()
        {
            if (target is UnityEngine.Object o && o == null) this.Kill();
            if (killed || !playing) return;
            float dt = unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            if (waited < delay) { waited += dt; if (waited < delay) return; dt = waited - delay; waited = delay; }
            float p = Math.Clamp(pos + (backwards ? -dt : dt), 0, Full);
            Goto(p);
            if (backwards ? p <= 0 : p >= Full) { playing = false; if (!backwards) End(); }
        }
        internal void End() { complete = true; playing = false; Call(onComplete); if (autoKill) this.Kill(); }
        internal static void Call(Action c) { try { c?.Invoke(); } catch (Exception e) { Debug.LogException(e); } }
    }

    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween t, Action cb)> items = new List<(float, Tween, Action)>();
        float prev = -1;
        internal Sequence Add(float at, Tween t, Action cb)
        {
            items.Insert(items.FindLastIndex(x => x.at <= at) + 1, (at, t, cb));
            if (t != null) { Updater.Remove(t); duration = Math.Max(duration, at + t.Full); }
            return this;
        }
        /// <summary>
        /// Here a Sequence plays its timeline once. Past its duration, looped positions leave
        /// nested tweens at their ends and fire no callback again, while DOTween repeats or yoyos a
        /// looped Sequence.
        /// </summary>
        internal override void Goto(float p)
        {
            started = true;
            for (int i = 0; i < items.Count; i++)
            {
                var (at, t, cb) = items[i];
                if (cb != null) { if (at > prev && at <= p) Call(cb); }
                else if (p >= at || t.started)
                {
                    float lp = Math.Clamp(p - at, 0, t.Full);
                    if (lp != t.pos || !t.started) t.Goto(lp);
                }
            }
            prev = pos = p;
        }
        internal override void Reset()
        {
            base.Reset();
            prev = -1;
            for (int i = items.Count - 1; i >= 0; i--) items[i].t?.Reset();
        }
    }

    // Tweens one Vector3 (a float rides in x) from its value at the first update to endValue; lerp shapes shakes, jumps and paths.
    public class Tweener : Tween
    {
        internal Func<Vector3> get;
        internal Action<Vector3> set;
        internal Vector3 startValue, endValue;
        internal Func<Vector3, Vector3, float, Vector3> lerp = LerpUnclamped;
        internal bool relative;
        internal Ease ease;
        internal AnimationCurve curve;
        internal static Tweener Make(object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
            => Updater.Add(new Tweener { target = target, get = get, set = set, endValue = end, duration = duration });
        internal static Tweener Float(object target, Func<float> get, Action<float> set, float end, float duration)
            => Make(target, () => new Vector3(get(), 0, 0), v => set(v.x), new Vector3(end, 0, 0), duration);
        internal override void Goto(float p)
        {
            if (!started) { started = true; startValue = get(); if (relative) endValue = Add(startValue, endValue, 1); }
            pos = p;
            int n = duration > 0 ? (int)(p / duration) : 0;
            float f = duration > 0 ? p / duration - n : 1;
            if (loops > 0 && n >= loops) { n = loops - 1; f = 1; }
            if (loopType == LoopType.Yoyo && n % 2 == 1) f = 1 - f;
            var v = lerp(startValue, endValue, curve != null ? curve.Evaluate(f) : Eval(ease, f));
            set(loopType == LoopType.Incremental ? Add(v, Add(endValue, startValue, -1), n) : v);
        }
        internal override void Reset() { base.Reset(); if (started) Goto(0); }
        internal static Vector3 Add(Vector3 a, Vector3 b, float k) => new Vector3(a.x + b.x * k, a.y + b.y * k, a.z + b.z * k);
        internal static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t) => Add(a, Add(b, a, -1), t);
        // Linear, then In/Out/InOut of Sine, Quad, Cubic, Quart, Back, then InElastic; Unset is DOTween's default, OutQuad.
        static float Eval(Ease e, float t)
        {
            if (e == Ease.Linear) return t;
            int k = e == Ease.Unset ? 4 : (int)e - 2;
            Func<float, float> f = (k / 3) switch
            {
                0 => x => 1 - MathF.Cos(x * MathF.PI / 2),
                1 => x => x * x,
                2 => x => x * x * x,
                3 => x => x * x * x * x,
                4 => x => x * x * (2.70158f * x - 1.70158f),
                _ => x => x <= 0 ? 0 : x >= 1 ? 1 : -MathF.Pow(2, 10 * x - 10) * MathF.Sin((10 * x - 10.75f) * MathF.PI * 2 / 3),
            };
            // InOutBack here uses the InBack overshoot 1.70158 on each half, while DOTween's
            // InOutBack scales it by 1.525, so the overshoot here is smaller.
            return (k % 3) switch { 0 => f(t), 1 => 1 - f(1 - t), _ => t < 0.5f ? f(2 * t) / 2 : 1 - f(2 - 2 * t) / 2 };
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween { if (t != null) t.autoKill = autoKillOnCompletion; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { if (t != null) t.delay = delay; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { if (t != null) t.target = target; return t; }
        /// <summary>
        /// Only a Tweener takes the ease. On a Sequence it is dropped, while DOTween eases a whole
        /// Sequence.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { if (t is Tweener w) w.ease = ease; return t; }
        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween { if (t is Tweener w) w.curve = animCurve; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { if (t != null) t.loops = loops == 0 ? 1 : loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { if (t != null) t.loopType = loopType; return t.SetLoops(loops); }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { if (t != null) t.unscaled = isIndependentUpdate; return t; }
        public static T OnComplete<T>(this T t, Action action) where T : Tween { if (t != null) t.onComplete = action; return t; }
        public static T OnKill<T>(this T t, Action action) where T : Tween { if (t != null) t.onKill = action; return t; }
        // Starts from the given value (set at once) and goes to the current one.
        public static T From<T>(this T t) where T : Tweener
        {
            if (t == null) return t;
            var cur = t.get();
            t.startValue = t.relative ? Tweener.Add(cur, t.endValue, 1) : t.endValue;
            t.endValue = cur;
            t.started = true;
            t.Goto(0);
            return t;
        }
        public static Sequence Append(this Sequence s, Tween t) => s?.Add(s.duration, t, null);
        public static Sequence AppendCallback(this Sequence s, Action callback) => s?.Add(s.duration, null, callback);
        public static Sequence AppendInterval(this Sequence s, float interval) { if (s != null) s.duration += interval; return s; }
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) => s?.Add(atPosition, t, null);
    }

    // Controls; like DOTween's, they do nothing on a null tween.
    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween { if (t != null && !t.killed && (t.backwards ? t.pos > 0 : !t.complete)) t.playing = true; return t; }
        public static T Pause<T>(this T t) where T : Tween { if (t != null) t.playing = false; return t; }
        public static void Complete(this Tween t) { if (t != null && !t.killed && !t.complete && t.loops >= 0) { t.Goto(t.Full); t.End(); } }
        public static void Kill(this Tween t, bool complete = false)
        {
            if (complete) t.Complete();
            if (t == null || t.killed) return;
            t.killed = true;
            t.playing = false;
            Updater.Remove(t);
            Tween.Call(t.onKill);
        }
        public static void Restart(this Tween t) { if (t != null && !t.killed) { t.Reset(); t.backwards = false; t.playing = true; } }
        public static void Rewind(this Tween t) { if (t != null && !t.killed) { t.Reset(); t.playing = false; } }
    }
}
