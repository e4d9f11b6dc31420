// A small working replacement for DG.Tweening (not the DOTween library): tweens that move or turn a
// transform from where it is to an end value over a duration in game time, then call back. They run
// from one runner object that survives scene loads; a tween whose transform was destroyed is dropped.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tweener
    {
        internal Transform target;
        internal Action<float> apply;
        internal float duration, elapsed;
        internal TweenCallback onComplete;

        public Tweener OnComplete(TweenCallback callback)
        {
            onComplete = callback;
            return this;
        }
    }

    public class TweenRunner : MonoBehaviour
    {
        static TweenRunner runner;
        readonly List<Tweener> tweens = new List<Tweener>();

        internal static Tweener Add(Transform target, Vector3 start, Vector3 end, float duration, Action<Vector3> apply)
        {
            if (runner == null)
            {
                GameObject go = new GameObject("DOTween");
                DontDestroyOnLoad(go);
                runner = go.AddComponent<TweenRunner>();
            }
            Tweener tween = new Tweener { target = target, duration = duration, apply = t => apply(start + (end - start) * t) };
            runner.tweens.Add(tween);
            return tween;
        }

        void Update()
        {
            foreach (Tweener tween in tweens.ToArray())
            {
                if (tween.target == null) { tweens.Remove(tween); continue; }
                tween.elapsed += Time.deltaTime;
                float t = Math.Min(1f, tween.elapsed / tween.duration);
                tween.apply(t);
                if (t < 1f) continue;
                tweens.Remove(tween);
                tween.onComplete?.Invoke();
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration) =>
            TweenRunner.Add(t, t.eulerAngles, endValue, duration, v => t.eulerAngles = v);

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration) =>
            TweenRunner.Add(t, t.position, endValue, duration, v => t.position = v);

        public static Tweener DOMoveX(this Transform t, float endValue, float duration) =>
            TweenRunner.Add(t, t.position, new Vector3(endValue, 0, 0), duration, v => t.position = new Vector3(v.x, t.position.y, t.position.z));

        public static Tweener DOMoveY(this Transform t, float endValue, float duration) =>
            TweenRunner.Add(t, t.position, new Vector3(0, endValue, 0), duration, v => t.position = new Vector3(t.position.x, v.y, t.position.z));
    }
}
