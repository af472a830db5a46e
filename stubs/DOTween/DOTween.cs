// Stand-in for the tween library DG.Tweening (DOTween): linear tweens of transforms on the
// engine's simulated clock, kept across scene loads, with OnComplete, SetLoops and Kill, and
// DOTweenPath, which moves its object along its waypoints.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear }
    public enum RotateMode { WorldAxisAdd, LocalAxisAdd }
    public enum LoopType { Restart }
    public delegate void TweenCallback();

    public class Tween
    {
        internal Transform target;
        internal float duration, elapsed;
        internal int loops = 1;
        internal bool paused;
        internal Func<Action<float>> begin;
        Action<float> apply;
        TweenCallback onComplete;

        /// <summary>
        /// The ease is ignored, so every tween here runs linearly, unlike DOTween, whose default
        /// ease is OutQuad.
        /// </summary>
        public Tween SetEase(Ease ease) { return this; }
        public Tween OnComplete(TweenCallback action) { onComplete = action; return this; }
        public Tween SetLoops(int loops, LoopType loopType) { this.loops = loops; return this; }

        // Returns false once the tween is done.
        internal bool Step(float dt)
        {
            if (target == null) return false;
            if (paused) return true;
            if (apply == null) apply = begin();
            elapsed += dt;
            apply(duration <= 0 ? 1 : Math.Min(1, elapsed / duration));
            if (elapsed + 1e-4f < duration) return true;
            if (loops < 0 || --loops > 0) { elapsed = 0; apply = begin(); return true; }
            onComplete?.Invoke();
            return false;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static void KillAll() { tweens.Clear(); }
        public static void Kill(object target) { tweens.RemoveAll(t => ReferenceEquals(t.target, target)); }

        internal static void Step(float dt)
        {
            foreach (Tween t in tweens.ToList())
            {
                bool alive = false;
                if (tweens.Contains(t)) Engine.Guard(() => alive = t.Step(dt));
                if (!alive) tweens.Remove(t);
            }
        }

        internal static Tween To(Transform target, float duration, Func<Action<float>> begin)
        {
            var t = new Tween { target = target, duration = duration, begin = begin };
            tweens.Add(t);
            return t;
        }

        internal static Func<Action<float>> Lerp(Func<Vector3> from, Vector3 to, Action<Vector3> set)
        {
            return () => { Vector3 a = from(); return k => set(a + (to - a) * k); };
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOMove(this Transform t, Vector3 to, float duration)
        {
            return DOTween.To(t, duration, DOTween.Lerp(() => t.position, to, v => t.position = v));
        }

        public static Tween DOMoveX(this Transform t, float x, float duration)
        {
            return DOTween.To(t, duration, () => { Vector3 a = t.position; return k => t.position = new Vector3(a.x + (x - a.x) * k, t.position.y, t.position.z); });
        }

        public static Tween DOMoveY(this Transform t, float y, float duration)
        {
            return DOTween.To(t, duration, () => { Vector3 a = t.position; return k => t.position = new Vector3(t.position.x, a.y + (y - a.y) * k, t.position.z); });
        }

        public static Tween DOLocalMove(this Transform t, Vector3 to, float duration)
        {
            return DOTween.To(t, duration, DOTween.Lerp(() => t.localPosition, to, v => t.localPosition = v));
        }

        public static Tween DOScale(this Transform t, Vector3 to, float duration)
        {
            return DOTween.To(t, duration, DOTween.Lerp(() => t.localScale, to, v => t.localScale = v));
        }

        // Adds the z turn to the rotation it starts from.
        public static Tween DORotate(this Transform t, Vector3 by, float duration, RotateMode mode)
        {
            return DOTween.To(t, duration, () =>
            {
                Quaternion a = mode == RotateMode.LocalAxisAdd ? t.localRotation : t.rotation;
                return k =>
                {
                    // Only by.z is used, as a turn about the z axis; DOTween's DORotate also turns
                    // by x and y.
                    var q = Quaternion.AngleAxis(a.angle + by.z * k, Vector3.forward);
                    if (mode == RotateMode.LocalAxisAdd) t.localRotation = q; else t.rotation = q;
                };
            });
        }

        public static Tween DORotateQuaternion(this Transform t, Quaternion to, float duration)
        {
            return DOTween.To(t, duration, () =>
            {
                // Only the z angle is tweened, along the shorter turn, where DOTween interpolates
                // the whole rotation.
                float a = t.rotation.angle, turn = ((to.angle - a) % 360 + 540) % 360 - 180;
                return k => t.rotation = Quaternion.AngleAxis(a + turn * k, Vector3.forward);
            });
        }
    }

    // Moves its object along the waypoints, at an even speed, over duration seconds.
    public class DOTweenPath : MonoBehaviour
    {
        public List<Vector3> wps = new List<Vector3>();
        public float duration = 1;
        Tween tween;
        Vector3? start;

        public void DOPlay()
        {
            if (tween != null && DOTween.tweens.Contains(tween)) { tween.paused = false; return; }
            start = start ?? transform.position;
            tween = DOTween.To(transform, duration, () =>
            {
                var points = new List<Vector3> { start.Value };
                points.AddRange(wps);
                float total = 0;
                for (int i = 1; i < points.Count; i++) total += Vector3.Distance(points[i - 1], points[i]);
                return k =>
                {
                    float left = k * total;
                    for (int i = 1; i < points.Count; i++)
                    {
                        float leg = Vector3.Distance(points[i - 1], points[i]);
                        if (left <= leg || i == points.Count - 1)
                        {
                            transform.position = points[i - 1] + (points[i] - points[i - 1]) * (leg <= 0 ? 1 : Math.Min(1, left / leg));
                            return;
                        }
                        left -= leg;
                    }
                };
            });
        }

        public void DOPause() { if (tween != null) tween.paused = true; }

        public void DORewind()
        {
            DOTween.tweens.Remove(tween);
            tween = null;
            if (start != null) transform.position = start.Value;
        }
    }
}
