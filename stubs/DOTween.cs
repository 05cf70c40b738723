// Plain stand-in of the DOTween API the scripts call: straight-segment path tweens on transforms, advanced once per host frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Full3D, TopDown2D }
    public enum Ease { Linear }

    public delegate void TweenCallback();
    public delegate void TweenCallback<T>(T value);

    public class Tween
    {
        public float timeScale = 1;

        internal Transform target;
        internal Vector3[] points;
        internal float[] distances;
        internal float length;
        internal float duration;
        internal float elapsed;
        internal bool started, live, completed, lookAt;
        internal int waypoint = -1;
        internal TweenCallback onComplete;
        internal TweenCallback<int> onWaypointChange;

        internal Tween(Transform target, Vector3[] path, float duration)
        {
            this.target = target;
            this.duration = duration;
            points = new Vector3[path.Length + 1];
            points[0] = target.position;
            Array.Copy(path, 0, points, 1, path.Length);
            distances = new float[points.Length];
            for (int i = 1; i < points.Length; i++)
                distances[i] = distances[i - 1] + Vector3.Distance(points[i - 1], points[i]);
            length = distances[points.Length - 1];
        }

        internal float Fraction { get { return completed ? 1 : duration > 0 ? Mathf.Clamp01(elapsed / duration) : 0; } }

        internal void Advance(float delta)
        {
            if (!started)
            {
                started = true;
                Reach(0);
                if (!live) return;
            }
            elapsed = Mathf.Min(elapsed + delta, duration);
            if (elapsed >= duration) Finish();
            else Place(elapsed / duration * length);
        }

        internal void Finish()
        {
            Place(length);
            if (!live) return;
            TweenManager.Remove(this);
            completed = true;
            if (onComplete != null) onComplete();
        }

        private void Place(float distance)
        {
            int reached = 0;
            while (reached < points.Length - 1 && distances[reached + 1] <= distance) reached++;
            int seg = Math.Min(reached, points.Length - 2);
            if (seg < 0) target.position = points[0];
            else
            {
                Vector3 from = points[seg], to = points[seg + 1];
                float span = distances[seg + 1] - distances[seg];
                target.position = span > 0 ? Vector3.Lerp(from, to, (distance - distances[seg]) / span) : to;
                Vector3 dir = to - from;
                if (lookAt && (dir.x != 0 || dir.y != 0))
                    target.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg);
            }
            Reach(reached);
        }

        private void Reach(int index)
        {
            while (waypoint < index)
            {
                waypoint++;
                if (onWaypointChange != null) onWaypointChange(waypoint);
            }
        }
    }

    internal static class TweenManager
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        static TweenManager() { Host.Tick += Step; }

        internal static void Add(Tween t)
        {
            t.live = true;
            tweens.Add(t);
        }

        internal static void Remove(Tween t)
        {
            t.live = false;
            tweens.Remove(t);
        }

        internal static List<Tween> Of(Transform target) { return tweens.FindAll(t => t.target == target); }

        private static void Step()
        {
            float dt = Time.deltaTime;
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.live) continue;
                if (!t.target) Remove(t);
                else t.Advance(dt * t.timeScale);
            }
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// pathType, pathMode and resolution are ignored, so every path runs as straight segments.
        /// DOTween curves CatmullRom paths.
        /// </summary>
        public static Tween DOPath(this Transform t, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution)
        {
            Tween tween = new Tween(t, path, duration);
            TweenManager.Add(tween);
            return tween;
        }

        public static int DOKill(this Transform t)
        {
            List<Tween> found = TweenManager.Of(t);
            foreach (Tween tween in found) tween.Kill();
            return found.Count;
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// lookAhead is ignored; the target only turns about z so its +X follows the current
        /// segment. DOTween looks at a point further along the path.
        /// </summary>
        public static T SetLookAt<T>(this T t, float lookAhead) where T : Tween { t.lookAt = true; return t; }
        /// <summary>
        /// The ease is ignored and motion is always linear, while DOTween applies the ease it is
        /// given.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnWaypointChange<T>(this T t, TweenCallback<int> action) where T : Tween { t.onWaypointChange = action; return t; }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t)
        {
            if (t != null && t.live) TweenManager.Remove(t);
        }

        public static float ElapsedDirectionalPercentage(this Tween t) { return t == null ? 0 : t.Fraction; }

        public static float PathLength(this Tween t) { return t == null ? -1 : t.length; }
    }

    public class DOTweenPath : MonoBehaviour
    {
        public List<Vector3> wps = new List<Vector3>();
        [NonSerialized] public Tween tween;

        private void Awake()
        {
            // This tween is never added to TweenManager, so the component never moves anything.
            // DOTween's DOTweenPath plays on start by default.
            tween = new Tween(transform, wps.ToArray(), 1);
        }
    }
}
