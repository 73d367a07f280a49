// Stand-in for DOTween (DG.Tweening): the shortcut tweens on transforms, cameras, images and texts that the scripts call.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration) => Tweener.Make(t, () => t.position, v => t.position = v, endValue, duration);
        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration) => Tweener.Make(t, () => t.localPosition, v => t.localPosition = v, endValue, duration);
        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration) => Axis(t, () => t.localPosition, v => t.localPosition = v, 0, endValue, duration);
        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration) => Axis(t, () => t.localPosition, v => t.localPosition = v, 1, endValue, duration);
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) => Rotate(Tweener.Make(t, () => t.eulerAngles, v => t.eulerAngles = v, endValue, duration), mode);
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) => Rotate(Tweener.Make(t, () => t.localEulerAngles, v => t.localEulerAngles = v, endValue, duration), mode);
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) => Tweener.Make(t, () => t.localScale, v => t.localScale = v, endValue, duration);
        public static Tweener DOScale(this Transform t, float endValue, float duration) => t.DOScale(new Vector3(endValue, endValue, endValue), duration);
        public static Tweener DOScaleY(this Transform t, float endValue, float duration) => Axis(t, () => t.localScale, v => t.localScale = v, 1, endValue, duration);
        public static Tweener DOLocalPath(this Transform t, Vector3[] path, float duration, PathType pathType) => Path(t, true, path, duration, pathType);
        /// <summary>
        /// Vibrato, randomness and snapping are ignored: each frame jumps to a fresh random offset
        /// within strength, while DOTween shapes its shake with them.
        /// </summary>
        public static Tweener DOShakePosition(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
            => Shake(t.DOLocalMove(Vector3.zero, duration), strength, fadeOut);
        public static Tweener DOShakePosition(this Camera c, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool fadeOut = true)
            => c.transform.DOShakePosition(duration, strength, vibrato, randomness, false, fadeOut);
        /// <summary>
        /// Vibrato and randomness are ignored here too.
        /// </summary>
        public static Tweener DOShakeRotation(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool fadeOut = true)
            => Shake(Tweener.Make(t, () => t.localEulerAngles, v => t.localEulerAngles = v, Vector3.zero, duration), strength, fadeOut);
        // Control by target: the top-level tweens made on this component.
        public static int DOComplete(this Component c) => Updater.ForTarget(c, t => t.Complete());
        public static int DOKill(this Component c, bool complete = false) => Updater.ForTarget(c, t => t.Kill(complete));
        public static int DOPause(this Component c) => Updater.ForTarget(c, t => t.Pause());

        // Tweens one axis (0 x, 1 y) and leaves the others free.
        internal static Tweener Axis(object target, Func<Vector3> get, Action<Vector3> set, int axis, float end, float duration)
            => Tweener.Float(target, () => axis == 0 ? get().x : get().y, x => set(axis == 0 ? new Vector3(x, get().y, get().z) : new Vector3(get().x, x, get().z)), end, duration);
        // Fast: the short way round; FastBeyond360: to the angles as given; LocalAxisAdd: by the given angles.
        static Tweener Rotate(Tweener t, RotateMode mode)
        {
            t.relative = mode == RotateMode.LocalAxisAdd;
            if (mode == RotateMode.Fast)
                t.lerp = (a, b, e) => Tweener.LerpUnclamped(a, new Vector3(a.x + Wrap(b.x - a.x), a.y + Wrap(b.y - a.y), a.z + Wrap(b.z - a.z)), e);
            return t;
        }
        static float Wrap(float d) { d %= 360; return d > 180 ? d - 360 : d < -180 ? d + 360 : d; }
        // Random offsets up to strength around the start, shrinking to none when fadeOut.
        static Tweener Shake(Tweener t, Vector3 s, bool fadeOut)
        {
            t.relative = true;
            t.lerp = (a, b, e) => e >= 1 ? a : Tweener.Add(a, new Vector3(s.x * R(), s.y * R(), s.z * R()), fadeOut ? 1 - e : 1);
            return t;
        }
        static float R() => UnityEngine.Random.Range(-1f, 1f);
        // Through the waypoints from the current position, at even speed along the chords; CatmullRom curves through them.
        internal static Tweener Path(Transform t, bool local, Vector3[] path, float duration, PathType type)
        {
            var p = new Vector3[path.Length + 1];
            Array.Copy(path, 0, p, 1, path.Length);
            var tw = local ? t.DOLocalMove(path[^1], duration) : t.DOMove(path[^1], duration);
            tw.lerp = (a, b, e) =>
            {
                p[0] = a;
                int n = p.Length - 1, s = 0;
                var len = new float[n];
                float total = 0;
                for (int i = 0; i < n; i++)
                    total += len[i] = MathF.Sqrt(Sq(p[i + 1].x - p[i].x) + Sq(p[i + 1].y - p[i].y) + Sq(p[i + 1].z - p[i].z));
                float d = e * total;
                while (s < n - 1 && d > len[s]) d -= len[s++];
                float u = len[s] > 0 ? d / len[s] : 1;
                if (type == PathType.Linear) return Tweener.LerpUnclamped(p[s], p[s + 1], u);
                Vector3 p0 = p[Math.Max(s - 1, 0)], p1 = p[s], p2 = p[s + 1], p3 = p[Math.Min(s + 2, n)];
                return new Vector3(CatmullRom(p0.x, p1.x, p2.x, p3.x, u), CatmullRom(p0.y, p1.y, p2.y, p3.y, u), CatmullRom(p0.z, p1.z, p2.z, p3.z, u));
            };
            return tw;
        }
        static float Sq(float x) => x * x;
        static float CatmullRom(float a, float b, float c, float d, float u) => 0.5f * (2 * b + (c - a) * u + (2 * a - 5 * b + 4 * c - d) * u * u + (3 * b - a - 3 * c + d) * u * u * u);
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this Image i, float endValue, float duration)
            => Tweener.Float(i, () => i.color.a, a => { var c = i.color; c.a = a; i.color = c; }, endValue, duration);
        public static Tweener DOAnchorPosX(this RectTransform t, float endValue, float duration) => ShortcutExtensions.Axis(t, () => t.anchoredPosition, v => t.anchoredPosition = new Vector2(v.x, v.y), 0, endValue, duration);
        public static Tweener DOAnchorPosY(this RectTransform t, float endValue, float duration) => ShortcutExtensions.Axis(t, () => t.anchoredPosition, v => t.anchoredPosition = new Vector2(v.x, v.y), 1, endValue, duration);
        // numJumps hops of jumpPower height on the way to endValue.
        public static Tweener DOJumpAnchorPos(this RectTransform t, Vector2 endValue, float jumpPower, int numJumps, float duration)
        {
            var tw = Tweener.Make(t, () => t.anchoredPosition, v => t.anchoredPosition = new Vector2(v.x, v.y), endValue, duration);
            tw.lerp = (a, b, e) => { float f = e * numJumps % 1; return Tweener.Add(Tweener.LerpUnclamped(a, b, e), new Vector3(0, 4 * f * (1 - f), 0), jumpPower); };
            return tw;
        }
        // Types endValue out, one character after another.
        public static Tweener DOText(this Text t, string endValue, float duration)
            => Tweener.Float(t, () => 0, n => t.text = endValue.Substring(0, Math.Clamp((int)MathF.Round(n), 0, endValue.Length)), endValue.Length, duration);
    }
}
