// Stand-in for DOTween's DOTween static class and its internal tween manager: active tweens advance once per frame on
// UnityEngine.Engine.AfterUpdate by Time.deltaTime, or Time.unscaledDeltaTime for SetUpdate(true); cleared on Engine.Resetting.
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    internal static class TweenManager
    {
        static readonly List<Tween> active = new List<Tween>();

        static TweenManager()
        {
            Engine.AfterUpdate += Update;
            Engine.Resetting += Clear;
        }

        internal static void Add(Tween t) => active.Add(t);
        internal static void Remove(Tween t) => active.Remove(t);

        static void Update()
        {
            float dt = Time.deltaTime, udt = Time.unscaledDeltaTime;
            foreach (var t in active.ToArray())
            {
                if (!t.active || t.sequenceParent != null) continue;
                if (t.target is Object o && o == null) { t.DoKill(); continue; } // safe mode: target destroyed
                t.Step(t.isIndependentUpdate ? udt : dt);
            }
            active.RemoveAll(t => !t.active);
        }

        internal static int Kill(System.Predicate<Tween> match)
        {
            int n = 0;
            foreach (var t in active.ToArray())
            {
                if (!t.active || t.sequenceParent != null || !match(t)) continue;
                t.DoKill();
                n++;
            }
            active.RemoveAll(t => !t.active);
            return n;
        }

        static void Clear()
        {
            foreach (var t in active) t.active = false;
            active.Clear();
        }
    }

    public static class DOTween
    {
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
            => Tweens.Float(() => getter(), x => setter(x), endValue, duration, null);

        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
            => Tweens.Float(() => startValue, x => setter(x), endValue, duration, null);

        public static Sequence Sequence() => new Sequence();

        /// <summary>
        /// This stub takes no complete flag, unlike DOTween's Kill(targetOrId, complete), so
        /// matched tweens are only stopped and never first jumped to their end values.
        /// </summary>
        public static int Kill(object targetOrId)
            => targetOrId == null ? 0 : TweenManager.Kill(t => Equals(t.id, targetOrId) || Equals(t.target, targetOrId));
    }

    internal static class Tweens
    {
        internal static Tweener Float(System.Func<float> get, System.Action<float> set, float end, float duration, object target, bool snapping = false)
            => new ValueTweener<float>(get, snapping ? (x => set(Mathf.Round(x))) : set, end, duration,
                (a, b, t) => t == 1f ? b : a + (b - a) * t) { target = target };

        internal static Tweener Vec3(System.Func<Vector3> get, System.Action<Vector3> set, Vector3 end, float duration, object target, bool snapping = false)
            => new ValueTweener<Vector3>(get, snapping ? (v => set(new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)))) : set, end, duration,
                (a, b, t) => t == 1f ? b : a + (b - a) * t) { target = target };

        internal static Tweener Vec2(System.Func<Vector2> get, System.Action<Vector2> set, Vector2 end, float duration, object target, bool snapping = false)
            => new ValueTweener<Vector2>(get, snapping ? (v => set(new Vector2(Mathf.Round(v.x), Mathf.Round(v.y)))) : set, end, duration,
                (a, b, t) => t == 1f ? b : a + (b - a) * t) { target = target };

        internal static Tweener Rot(System.Func<Quaternion> get, System.Action<Quaternion> set, Quaternion end, float duration, object target)
            => new ValueTweener<Quaternion>(get, set, end, duration, (a, b, t) => t == 1f ? b : Quaternion.Slerp(a, b, t)) { target = target };
    }
}
