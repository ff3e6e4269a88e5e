// Stand-in for DOTween's TweenSettingsExtensions (chained Set*/On*/sequence building) and TweenExtensions (control and queries).
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween { t.loops = loops == 0 ? 1 : loops; t.loopType = loopType; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.easeType = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.isRelative = isRelative; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.isIndependentUpdate = isIndependentUpdate; return t; }
        // Normal, Late and Fixed all tick once per frame here.
        public static T SetUpdate<T>(this T t, UpdateType updateType, bool isIndependentUpdate = false) where T : Tween { t.isIndependentUpdate = isIndependentUpdate; return t; }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween { t.onPlay = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.onStepComplete = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }

        public static Sequence Append(this Sequence s, Tween t) { s.InsertTween(s.AppendPosition, t); return s; }
        public static Sequence Prepend(this Sequence s, Tween t) { s.InsertTween(0, t, true); return s; }
        public static Sequence Join(this Sequence s, Tween t) { s.InsertTween(s.LastInsert, t); return s; }
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) { s.InsertTween(atPosition, t); return s; }
        public static Sequence AppendInterval(this Sequence s, float interval) { s.AddInterval(interval, false); return s; }
        public static Sequence PrependInterval(this Sequence s, float interval) { s.AddInterval(interval, true); return s; }
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) { s.InsertCallback(s.AppendPosition, callback); return s; }
        public static Sequence PrependCallback(this Sequence s, TweenCallback callback) { s.InsertCallback(0, callback, true); return s; }
        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback) { s.InsertCallback(atPosition, callback); return s; }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween
        {
            if (t.active && !t.isComplete && !t.isPlaying) { t.isPlaying = true; t.onPlay?.Invoke(); }
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween { t.isPlaying = false; return t; }
        public static void TogglePause(this Tween t) { if (t.isPlaying) t.Pause(); else t.Play(); }

        public static void Kill(this Tween t, bool complete = false)
        {
            if (!t.active) return;
            if (complete) t.Complete();
            t.DoKill();
        }

        public static void Complete(this Tween t)
        {
            if (!t.active || t.isComplete || t.loops < 0) return;
            t.delayElapsed = t.delay;
            t.Goto(t.FullDuration);
        }

        public static void Rewind(this Tween t, bool includeDelay = true)
        {
            if (!t.active) return;
            t.ResetTo0();
            if (includeDelay) t.delayElapsed = 0;
            t.isPlaying = false;
        }

        public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1)
        {
            if (!t.active) return;
            if (changeDelayTo >= 0) t.delay = changeDelayTo;
            t.Rewind(includeDelay);
            t.Play();
        }

        public static bool IsActive(this Tween t) => t != null && t.active;
        public static bool IsPlaying(this Tween t) => t.active && t.isPlaying;
        public static bool IsComplete(this Tween t) => t.isComplete;
        public static float Duration(this Tween t, bool includeLoops = true) => includeLoops ? t.FullDuration : t.LoopDuration;
        public static float Elapsed(this Tween t, bool includeLoops = true) => includeLoops ? t.elapsed : t.posInLoop;
        public static int CompletedLoops(this Tween t) => t.completedLoops;

        public static CustomYieldInstruction WaitForCompletion(this Tween t) => new TweenCompletion(t);

        sealed class TweenCompletion : CustomYieldInstruction
        {
            readonly Tween t;
            public TweenCompletion(Tween t) { this.t = t; }
            public override bool keepWaiting => t.active && !t.isComplete;
        }
    }
}
