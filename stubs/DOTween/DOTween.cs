// Stand-in for the DOTween tween engine (DG.Tweening): virtual floats, delayed calls and local
// moves, advanced every frame by a hidden behaviour as DOTween's own runner does.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<T>(T value);

    public enum Ease { Unset = 0, Linear = 1, InQuad = 5, OutQuad = 6 }

    public class Tween
    {
        internal float duration, elapsed;
        internal bool ignoreTimeScale, started;
        internal Ease ease = Ease.OutQuad;
        internal object id;
        internal Object target;
        internal TweenCallback onComplete;
        internal System.Action<float> apply;
        internal System.Action begin;

        internal Tween()
        {
            DOTween.Add(this);
        }

        float Eased(float t)
        {
            // Only Linear and InQuad get their own curves here. Every other ease, Unset included,
            // runs as OutQuad in this stub, while DOTween gives each ease its own curve.
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                default: return t * (2f - t);
            }
        }

        /// <summary>
        /// Advances by dt seconds; true once the tween is complete.
        /// </summary>
        internal bool Advance(float dt)
        {
            if (!started)
            {
                started = true;
                begin?.Invoke();
            }
            elapsed += dt;
            float t = duration > 0f ? System.Math.Min(1f, elapsed / duration) : 1f;
            apply?.Invoke(Eased(t));
            if (t < 1f) return false;
            onComplete?.Invoke();
            return true;
        }
    }

    public class Tweener : Tween
    {
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
    }

    public static class DOVirtual
    {
        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
        {
            var t = new Tweener { duration = duration };
            t.apply = f => onVirtualUpdate(from + (to - from) * f);
            return t;
        }

        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return new Tween { duration = delay, ignoreTimeScale = ignoreTimeScale, ease = Ease.Linear, onComplete = callback };
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// Moves from where the transform is when the tween starts.
        /// </summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            // The snapping argument is ignored in this stub. DOTween rounds the moved values to
            // whole numbers when it is true.
            var t = new Tweener { duration = duration, target = target };
            Vector3 start = Vector3.zero;
            t.begin = () => start = target.localPosition;
            t.apply = f => target.localPosition = start + (endValue - start) * f;
            return t;
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static GameObject runner;

        internal static void Add(Tween t)
        {
            if (runner == null)
            {
                runner = new GameObject("[DOTween]");
                runner.AddComponent<DOTweenComponent>();
            }
            tweens.Add(t);
        }

        /// <summary>
        /// Kills the tweens with this id, first completing them when complete is true.
        /// </summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            int count = 0;
            foreach (var t in tweens.ToArray())
            {
                if (!Equals(t.id, targetOrId) && !ReferenceEquals(t.target, targetOrId)) continue;
                tweens.Remove(t);
                if (complete) t.Advance(t.duration);
                count++;
            }
            return count;
        }

        internal static void Clear()
        {
            tweens.Clear();
        }

        internal static void Update()
        {
            foreach (var t in tweens.ToArray())
            {
                if (!tweens.Contains(t)) continue;
                // A tween whose target is destroyed is dropped, as DOTween's safe mode does.
                if (!ReferenceEquals(t.target, null) && t.target == null || t.Advance(t.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime))
                    tweens.Remove(t);
            }
        }
    }

    internal class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            DOTween.Update();
        }

        // Tweens end with their runner, as when the scene is torn down.
        void OnDestroy()
        {
            DOTween.Clear();
        }
    }
}
