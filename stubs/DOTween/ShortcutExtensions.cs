// Stand-in for DOTween's shortcut tweens (ShortcutExtensions, DOTweenModuleUI, DOTweenModulePhysics): each one tweens
// the named property of its target, with the target set so DOKill(target) finds it. Punch and shake move around the
// start position and end back on it.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => Tweens.Vec3(() => target.position, v => target.position = v, endValue, duration, target, snapping);

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
            => Tweens.Float(() => target.position.x, x => { var p = target.position; p.x = x; target.position = p; }, endValue, duration, target, snapping);

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
            => Tweens.Float(() => target.position.y, y => { var p = target.position; p.y = y; target.position = p; }, endValue, duration, target, snapping);

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
            => Tweens.Float(() => target.localPosition.x, x => { var p = target.localPosition; p.x = x; target.localPosition = p; }, endValue, duration, target, snapping);

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
            => Tweens.Float(() => target.localPosition.y, y => { var p = target.localPosition; p.y = y; target.localPosition = p; }, endValue, duration, target, snapping);

        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
            => Tweens.Float(() => target.localPosition.z, z => { var p = target.localPosition; p.z = z; target.localPosition = p; }, endValue, duration, target, snapping);

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
            => Tweens.Rot(() => target.localRotation, q => target.localRotation = q, Quaternion.Euler(endValue), duration, target);

        /// <summary>
        /// This stub ignores elasticity and snapping, which DOTween uses to set how far the punch
        /// swings back past the start and to round values.
        /// </summary>
        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1, bool snapping = false)
        {
            float waves = 2 * Math.Max(vibrato, 0) + 1;
            return new ValueTweener<Vector3>(() => target.localPosition, v => target.localPosition = v, Vector3.zero, duration,
                (a, b, t) => a + punch * ((float)Math.Sin(t * Math.PI * waves) * (1f - t))) { target = target, easeType = Ease.OutQuad };
        }

        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
            => DOShakePosition(target, duration, new Vector3(strength, strength, strength), vibrato, randomness, snapping, fadeOut);

        /// <summary>
        /// This stub ignores vibrato, randomness and snapping and jumps each step to a new random
        /// offset seeded with 1, so every shake repeats; DOTween moves through vibrato-based shake
        /// points whose directions randomness varies.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            var rnd = new System.Random(1);
            Func<float> r = () => (float)(rnd.NextDouble() * 2 - 1);
            return new ValueTweener<Vector3>(() => target.localPosition, v => target.localPosition = v, Vector3.zero, duration,
                (a, b, t) =>
                {
                    if (t >= 1f) return a;
                    float k = fadeOut ? 1f - t : 1f;
                    return a + new Vector3(strength.x * r() * k, strength.y * r() * k, strength.z * r() * k);
                }) { target = target, easeType = Ease.Linear };
        }

        public static Tweener DOFieldOfView(this Camera target, float endValue, float duration)
            => Tweens.Float(() => target.fieldOfView, x => target.fieldOfView = x, endValue, duration, target);

        public static int DOKill(this Component target)
            => TweenManager.Kill(t => Equals(t.target, target));
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
            => Tweens.Float(() => target.alpha, x => target.alpha = x, endValue, duration, target);

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
            => Tweens.Float(() => target.color.a, x => { var c = target.color; c.a = x; target.color = c; }, endValue, duration, target);

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
            => Tweens.Vec2(() => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration, target, snapping);

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
            => Tweens.Float(() => target.anchoredPosition.x, x => { var p = target.anchoredPosition; p.x = x; target.anchoredPosition = p; }, endValue, duration, target, snapping);

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
            => Tweens.Vec2(() => target.sizeDelta, v => target.sizeDelta = v, endValue, duration, target, snapping);

        public static Tweener DOValue(this Slider target, float endValue, float duration, bool snapping = false)
            => Tweens.Float(() => target.value, x => target.value = x, endValue, duration, target, snapping);
    }

    public static class DOTweenModulePhysics
    {
        /// <summary>
        /// This stub writes Rigidbody.position directly, where DOTween's physics module moves the
        /// body through MovePosition.
        /// </summary>
        public static Tweener DOMove(this Rigidbody target, Vector3 endValue, float duration, bool snapping = false)
            => Tweens.Vec3(() => target.position, v => target.position = v, endValue, duration, target, snapping);
    }
}
