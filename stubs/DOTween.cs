// Stand-in for the tween library (DG.Tweening): tweens, sequences, easing, loops, ids and the Transform shortcuts the game uses.
// Tweens advance on the engine stand-in's frame clock (EngineLoop.OnFrame, by Time.deltaTime).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<T>();
    public delegate void DOSetter<T>(T value);
}

namespace DG.Tweening.Core.Surrogates
{
    // A Color stand-in that converts both ways, for getters/setters typed with it.
    public struct ColorWrapper
    {
        public Color value;
        public ColorWrapper(Color value) { this.value = value; }
        public static implicit operator Color(ColorWrapper w) => w.value;
        public static implicit operator ColorWrapper(Color c) => new ColorWrapper(c);
    }
}

namespace DG.Tweening.Plugins.Options
{
    // Present so that `using DG.Tweening.Plugins.Options;` resolves; no option is read.
    public struct NoOptions { }
}

namespace DG.Tweening
{
    using DG.Tweening.Core;
    using DG.Tweening.Core.Surrogates;

    public delegate void TweenCallback();

    /// <summary>
    /// Only some of DOTween's Ease names exist in this stub, so any other name fails to compile.
    /// DOTween's own enum also starts with Unset, so these members have different numbers there.
    /// </summary>
    public enum Ease { Linear, OutQuad, OutCubic, OutQuart, InOutQuart, InBack, OutBack, InOutBack, OutBounce, OutElastic }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast, FastBeyond360, LocalAxisAdd }

    public abstract class Tween
    {
        internal object target, id;
        internal float delay, duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool speedBased, started, playing = true, active = true, completeFired;
        internal TweenCallback onComplete, onUpdate;
        internal double elapsed;   // time since the tween was first advanced, delay included
        int loopIndex;

        internal bool Infinite => loops < 0 && duration > 0;
        internal double Total => Infinite ? double.PositiveInfinity : delay + (double)duration * (duration > 0 ? Math.Max(loops, 1) : 1);

        internal abstract void Startup();
        internal abstract void Render(float t);      // t: time inside one loop, 0..duration
        internal virtual void OnNewLoop(bool backwards) { }

        internal virtual bool TargetGone() => target is UnityEngine.Object o && o == null;
        internal virtual bool Matches(object targetOrId) => Equals(target, targetOrId) || Equals(id, targetOrId);

        float Phase(int n, float inLoop) => loopType == LoopType.Yoyo && (n & 1) == 1 ? duration - inLoop : inLoop;

        // Moves the tween to time x (delay included). Returns true when it reached its end.
        internal bool Goto(double x)
        {
            if (!started && x < delay) return false;
            if (!started) { started = true; Startup(); }
            double total = Total;
            if (x > total) x = total;
            double t = Math.Max(0, x - delay);
            bool done = x >= total;
            int n; float inLoop;
            if (duration <= 0) { n = 0; inLoop = 0; done = true; }
            else if (done) { n = Math.Max(loops, 1) - 1; inLoop = duration; }
            else
            {
                double q = Math.Floor(t / duration);
                n = q > int.MaxValue - 1 ? int.MaxValue - 1 : (int)q;
                inLoop = (float)(t - n * (double)duration);
            }
            if (n > loopIndex)
            {
                Render(Phase(loopIndex, duration));
                loopIndex = n;
                OnNewLoop(Phase(n, 0) > 0);
                if (!active) return false;
            }
            else if (n < loopIndex) { loopIndex = n; OnNewLoop(Phase(n, 0) > 0); }
            Render(Phase(n, inLoop));
            if (!active) return false;
            onUpdate?.Invoke();
            if (done && !completeFired) { completeFired = true; return true; }
            if (!done) completeFired = false;
            return false;
        }

        // One frame of a top-level tween.
        internal void Advance(float dt)
        {
            if (!playing) return;
            if (TargetGone()) { TweenRunner.Remove(this); return; }
            elapsed += dt;
            bool done = Goto(elapsed);
            if (done && active) Finish();
        }

        void Finish()
        {
            TweenRunner.Remove(this);
            onComplete?.Invoke();
        }

        internal void DoKill(bool complete)
        {
            if (!active) return;
            if (complete && !Infinite)
            {
                elapsed = Total;
                bool done = Goto(elapsed) || completeFired;
                if (active && done) { Finish(); return; }
            }
            TweenRunner.Remove(this);
        }

        internal static float Evaluate(Ease ease, float t)
        {
            const float c1 = 1.70158f, c2 = c1 * 1.525f, c3 = c1 + 1f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutCubic: return 1f - (1f - t) * (1f - t) * (1f - t);
                case Ease.OutQuart: { float u = 1f - t; return 1f - u * u * u * u; }
                case Ease.InOutQuart:
                    if (t < 0.5f) return 8f * t * t * t * t;
                    { float u = -2f * t + 2f; return 1f - u * u * u * u / 2f; }
                case Ease.InBack: return c3 * t * t * t - c1 * t * t;
                case Ease.OutBack: { float u = t - 1f; return 1f + c3 * u * u * u + c1 * u * u; }
                case Ease.InOutBack:
                    if (t < 0.5f) return (2f * t) * (2f * t) * ((c2 + 1f) * 2f * t - c2) / 2f;
                    { float u = 2f * t - 2f; return (u * u * ((c2 + 1f) * u + c2) + 2f) / 2f; }
                case Ease.OutBounce:
                    {
                        const float n1 = 7.5625f, d1 = 2.75f;
                        if (t < 1f / d1) return n1 * t * t;
                        if (t < 2f / d1) { t -= 1.5f / d1; return n1 * t * t + 0.75f; }
                        if (t < 2.5f / d1) { t -= 2.25f / d1; return n1 * t * t + 0.9375f; }
                        t -= 2.625f / d1; return n1 * t * t + 0.984375f;
                    }
                case Ease.OutElastic:
                    if (t <= 0f) return 0f;
                    if (t >= 1f) return 1f;
                    return (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
                default: return t * (2f - t);   // OutQuad, the library's default
            }
        }
    }

    public abstract class Tweener : Tween
    {
        internal abstract void MakeFrom();
    }

    // A tween of one value of type T, read by a getter and written by a setter.
    internal sealed class ValueTweener<T> : Tweener
    {
        internal DOGetter<T> getter;
        internal DOSetter<T> setter;
        internal T start, end;
        internal Func<T, T, float, T> lerp;
        internal Func<T, T, float> distance;
        internal Action<ValueTweener<T>> onStartup;
        bool fromApplied;

        internal ValueTweener(DOGetter<T> getter, DOSetter<T> setter, T end, float duration, Func<T, T, float, T> lerp, Func<T, T, float> distance)
        {
            this.getter = getter; this.setter = setter; this.end = end; this.duration = duration;
            this.lerp = lerp; this.distance = distance;
            TweenRunner.Add(this);
        }

        internal override void MakeFrom()
        {
            if (started || fromApplied) return;
            fromApplied = true;
            T current = getter();
            start = end;
            end = current;
            setter(start);
        }

        internal override void Startup()
        {
            if (!fromApplied) start = getter();
            onStartup?.Invoke(this);
            if (speedBased)
            {
                float speed = duration;
                duration = speed > 0 ? distance(start, end) / speed : 0;
            }
        }

        internal override void Render(float t)
        {
            if (t >= duration) setter(end);
            else if (t <= 0) setter(start);
            else setter(lerp(start, end, Evaluate(ease, t / duration)));
        }
    }

    public sealed class Sequence : Tween
    {
        sealed class Item { public float at; public Tween tween; public TweenCallback callback; }
        readonly List<Item> items = new List<Item>();
        float last = -1f;

        internal Sequence() { ease = Ease.Linear; TweenRunner.Add(this); }

        public Sequence Append(Tween t)
        {
            TweenRunner.Remove(t);
            t.active = true;
            items.Add(new Item { at = duration, tween = t });
            duration += (float)Math.Min(t.Total, 1e9);
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            items.Add(new Item { at = duration, callback = callback });
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        internal override bool TargetGone()
        {
            foreach (var it in items) if (it.tween != null && it.tween.TargetGone()) return true;
            return false;
        }

        internal override bool Matches(object targetOrId)
        {
            if (base.Matches(targetOrId)) return true;
            foreach (var it in items) if (it.tween != null && it.tween.Matches(targetOrId)) return true;
            return false;
        }

        internal override void Startup() { }

        internal override void OnNewLoop(bool backwards) { last = backwards ? duration : -1f; }

        /// <summary>
        /// The sequence's own ease is never read here. Children run on the sequence's plain time,
        /// so SetEase on a Sequence has no effect in this stub, whereas DOTween eases the whole
        /// sequence timeline.
        /// </summary>
        internal override void Render(float t)
        {
            foreach (var it in items)
            {
                if (!active) return;
                if (it.callback != null)
                {
                    if ((last < it.at && it.at <= t) || (t <= it.at && it.at < last)) it.callback();
                    continue;
                }
                var c = it.tween;
                double local = t - it.at;
                if (c.completeFired && local >= c.Total) continue;
                if (!c.started && local < 0) continue;
                if (c.Goto(local)) c.onComplete?.Invoke();
            }
            last = t;
        }
    }

    // Keeps the running top-level tweens and advances them once per engine frame.
    internal static class TweenRunner
    {
        static readonly List<Tween> tweens = new List<Tween>();

        static TweenRunner() { EngineLoop.OnFrame += Step; }

        internal static void Add(Tween t) { tweens.Add(t); }

        internal static void Remove(Tween t) { t.active = false; tweens.Remove(t); }

        internal static Tween[] Snapshot() => tweens.ToArray();

        static void Step()
        {
            float dt = Time.deltaTime;
            foreach (var t in tweens.ToArray())
            {
                if (!t.active) continue;
                try { t.Advance(dt); }
                catch (Exception e)
                {
                    Remove(t);
                    Debug.LogError("Tween killed after an error in its step: " + e);
                }
            }
        }
    }

    public static class DOTween
    {
        static float Lerp(float a, float b, float e) => a + (b - a) * e;
        static readonly Func<float, float, float, float> LerpF = Lerp;
        static readonly Func<float, float, float> DistF = (a, b) => Math.Abs(b - a);

        internal static Vector2 LerpV2(Vector2 a, Vector2 b, float e) => new Vector2(Lerp(a.x, b.x, e), Lerp(a.y, b.y, e));
        internal static Vector3 LerpV3(Vector3 a, Vector3 b, float e) => new Vector3(Lerp(a.x, b.x, e), Lerp(a.y, b.y, e), Lerp(a.z, b.z, e));
        internal static float DistV3(Vector3 a, Vector3 b)
        {
            float x = b.x - a.x, y = b.y - a.y, z = b.z - a.z;
            return (float)Math.Sqrt(x * x + y * y + z * z);
        }
        static Color LerpC(Color a, Color b, float e) => new Color(Lerp(a.r, b.r, e), Lerp(a.g, b.g, e), Lerp(a.b, b.b, e), Lerp(a.a, b.a, e));
        static float DistC(Color a, Color b)
        {
            float r = b.r - a.r, g = b.g - a.g, bl = b.b - a.b, al = b.a - a.a;
            return (float)Math.Sqrt(r * r + g * g + bl * bl + al * al);
        }

        internal static Tweener Float(DOGetter<float> getter, DOSetter<float> setter, float end, float duration)
            => new ValueTweener<float>(getter, setter, end, duration, LerpF, DistF);

        internal static ValueTweener<Vector3> V3(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 end, float duration)
            => new ValueTweener<Vector3>(getter, setter, end, duration, LerpV3, DistV3);

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
            => Float(getter, setter, endValue, duration);

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
            => new ValueTweener<int>(getter, setter, endValue, duration,
                (a, b, e) => (int)Math.Round(a + ((double)b - a) * e), (a, b) => Math.Abs((float)b - a));

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
            => new ValueTweener<Vector2>(getter, setter, endValue, duration, LerpV2, (a, b) => DistV3(a, b));

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
            => new ValueTweener<Color>(getter, setter, endValue, duration, LerpC, DistC);

        public static Tweener To(DOGetter<ColorWrapper> getter, DOSetter<ColorWrapper> setter, Color endValue, float duration)
            => new ValueTweener<Color>(() => getter(), v => setter(v), endValue, duration, LerpC, DistC);

        public static Sequence Sequence() => new Sequence();

        // Kills every running tween whose target or id equals targetOrId (and sequences holding such a tween).
        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (var t in TweenRunner.Snapshot())
            {
                if (!t.active || !t.Matches(targetOrId)) continue;
                n++;
                t.DoKill(complete);
            }
            return n;
        }

        public static bool IsTweening(object targetOrId)
        {
            foreach (var t in TweenRunner.Snapshot())
                if (t.active && t.playing && t.Matches(targetOrId)) return true;
            return false;
        }
    }

    // The chained settings; each returns the tween itself with its own type.
    public static class TweenSettingsExtensions
    {
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween { t.speedBased = isSpeedBased; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T Play<T>(this T t) where T : Tween { t.playing = true; return t; }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        // Swaps the ends: the given end becomes the start and is applied at once; the current value becomes the end.
        public static T From<T>(this T t) where T : Tweener { t.MakeFrom(); return t; }
    }

    public static class ShortcutExtensions
    {
        static Tweener OnTarget<V>(ValueTweener<V> tw, Transform target) { tw.target = target; return tw; }

        /// <summary>
        /// snapping is ignored in this stub, as it is in DOMove, DOLocalMoveX and DOLocalMoveY.
        /// DOTween rounds the tweened values to whole numbers when snapping is true.
        /// </summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => OnTarget(DOTween.V3(() => target.localPosition, v => target.localPosition = v, endValue, duration), target);

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => OnTarget(DOTween.V3(() => target.position, v => target.position = v, endValue, duration), target);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
            => OnTarget(DOTween.V3(() => target.localScale, v => target.localScale = v, endValue, duration), target);

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            var tw = DOTween.Float(() => target.localPosition.x, v => { var p = target.localPosition; p.x = v; target.localPosition = p; }, endValue, duration);
            tw.target = target;
            return tw;
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            var tw = DOTween.Float(() => target.localPosition.y, v => { var p = target.localPosition; p.y = v; target.localPosition = p; }, endValue, duration);
            tw.target = target;
            return tw;
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            if (mode == RotateMode.LocalAxisAdd)
            {
                // Tweens an added rotation from zero to endValue, on top of the rotation at the start.
                Quaternion baseRot = Quaternion.identity;
                return OnTarget(DOTween.V3(() => { baseRot = target.localRotation; return new Vector3(0, 0, 0); },
                    v => target.localRotation = baseRot * Quaternion.Euler(v), endValue, duration), target);
            }
            var tw = DOTween.V3(() => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration);
            if (mode == RotateMode.Fast)
                tw.onStartup = t => t.end = new Vector3(t.start.x + Wrap(t.end.x - t.start.x), t.start.y + Wrap(t.end.y - t.start.y), t.start.z + Wrap(t.end.z - t.start.z));
            return OnTarget(tw, target);
        }

        static float Wrap(float d)
        {
            d %= 360f;
            if (d > 180f) d -= 360f;
            if (d < -180f) d += 360f;
            return d;
        }

        // A shake is an offset along strength that swings vibrato times a second and fades out, ending at zero.
        static ValueTweener<Vector3> Shake(DOGetter<Vector3> getter, DOSetter<Vector3> setter, float duration, Vector3 strength, int vibrato)
        {
            float swings = Math.Max(1f, vibrato * duration);
            var tw = DOTween.V3(getter, setter, new Vector3(0, 0, 0), duration);
            tw.ease = Ease.Linear;
            tw.lerp = (a, b, p) =>
            {
                float k = (1f - p) * (float)Math.Sin(p * swings * 2 * Math.PI);
                return new Vector3(strength.x * k, strength.y * k, strength.z * k);
            };
            return tw;
        }

        /// <summary>
        /// randomness is ignored in this stub. The offset swings along strength only and follows
        /// the same path on every call, while DOTween shakes in random directions whose spread
        /// depends on randomness.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90)
        {
            Vector3 basePos = new Vector3(0, 0, 0);
            return OnTarget(Shake(() => { basePos = target.localPosition; return new Vector3(0, 0, 0); },
                v => target.localPosition = new Vector3(basePos.x + v.x, basePos.y + v.y, basePos.z + v.z), duration, strength, vibrato), target);
        }

        /// <summary>
        /// randomness is ignored here as well. The rotation offset swings around strength's axes on
        /// a fixed sine path, unlike DOTween's randomised shake.
        /// </summary>
        public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90)
        {
            Quaternion baseRot = Quaternion.identity;
            return OnTarget(Shake(() => { baseRot = target.localRotation; return new Vector3(0, 0, 0); },
                v => target.localRotation = baseRot * Quaternion.Euler(v), duration, strength, vibrato), target);
        }

        public static int DOKill(this Transform target, bool complete = false) => DOTween.Kill(target, complete);
    }
}
