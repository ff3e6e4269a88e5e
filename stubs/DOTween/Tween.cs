// Stand-in for DOTween's Tween, Tweener and Sequence: a tween is a timeline position moved by TweenManager (or by its
// parent sequence); tweeners ease a value from the start read at startup to the end value, sequences run nested tweens
// and callbacks at their positions, in order.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    /// <summary>
    /// Time only moves forward here (Goto clamps any earlier time to elapsed), and no tween loops;
    /// real DOTween tweens can be rewound, played backward and set to loop.
    /// </summary>
    public abstract class Tween
    {
        public object id;
        public object target;
        public TweenCallback onComplete;

        internal bool isIndependentUpdate;
        internal Ease easeType;

        internal bool active = true, startupDone, isComplete;
        internal float elapsed;
        internal bool needsFresh = true;
        internal Sequence sequenceParent;

        internal abstract float Duration { get; }
        internal virtual void Startup() { }
        internal abstract void Render(float from, float to, bool fresh);

        internal void Step(float dt)
        {
            if (dt < 1e-6f && dt > -1e-6f) return; // DOTween skips updates with ~0 delta
            Goto(elapsed + dt);
        }

        // Moves forward to time t, firing callbacks in order.
        internal void Goto(float t)
        {
            if (!active || isComplete) return;
            if (!startupDone)
            {
                startupDone = true;
                Startup();
            }
            float d = Duration;
            if (t < elapsed) t = elapsed;
            bool completes = t >= d;
            if (completes) t = d;
            Render(elapsed, t, needsFresh);
            needsFresh = false;
            if (!active) return;
            elapsed = t;
            if (completes && !isComplete)
            {
                isComplete = true;
                onComplete?.Invoke();
                if (sequenceParent == null) DoKill();
            }
        }

        internal void DoKill()
        {
            if (!active) return;
            active = false;
            if (this is Sequence s) s.KillNested();
        }
    }

    public abstract class Tweener : Tween
    {
        internal float duration;
        internal override float Duration => duration;
    }

    internal sealed class ValueTweener<T> : Tweener
    {
        readonly Func<T> getter;
        readonly Action<T> setter;
        readonly Func<T, T, float, T> lerp; // must return exactly b at t == 1
        T start, end;

        public ValueTweener(Func<T> getter, Action<T> setter, T end, float duration, Func<T, T, float, T> lerp)
        {
            this.getter = getter; this.setter = setter; this.end = end; this.duration = duration; this.lerp = lerp;
            easeType = Ease.OutQuad; // DOTween's default ease
            TweenManager.Add(this);
        }

        internal override void Startup()
        {
            start = getter();
        }

        internal override void Render(float from, float to, bool fresh)
        {
            float p = duration > 0 ? to / duration : 1f;
            if (p > 1f) p = 1f;
            Apply(EaseCurves.Evaluate(easeType, p));
        }

        void Apply(float e)
        {
            try { setter(lerp(start, end, e)); }
            catch (Exception) { DoKill(); } // DOTween's safe mode: a failing target kills the tween
        }
    }

    public sealed class Sequence : Tween
    {
        sealed class Item { public float start; public Tween tween; public TweenCallback callback; }

        readonly List<Item> items = new List<Item>();
        float duration;

        internal Sequence()
        {
            easeType = Ease.Linear;
            TweenManager.Add(this);
        }

        internal override float Duration => duration;

        internal void AddTween(Tween t)
        {
            if (t == null || t == this || t.sequenceParent != null || !t.active) return;
            TweenManager.Remove(t);
            t.sequenceParent = this;
            items.Add(new Item { start = duration, tween = t });
            duration += t.Duration;
        }

        internal void AddCallback(TweenCallback cb) => items.Add(new Item { start = duration, callback = cb });

        internal void AddInterval(float interval) => duration += interval;

        internal override void Render(float from, float to, bool fresh)
        {
            if (easeType != Ease.Linear && duration > 0)
            {
                from = duration * EaseCurves.Evaluate(easeType, from / duration);
                to = duration * EaseCurves.Evaluate(easeType, to / duration);
            }
            foreach (var it in items.ToArray())
            {
                if (!active) return;
                if (it.callback != null)
                {
                    if ((fresh ? it.start >= from : it.start > from) && it.start <= to) it.callback();
                }
                else if (it.tween.active && to >= it.start)
                {
                    it.tween.Goto(to - it.start);
                }
            }
        }

        internal void KillNested()
        {
            foreach (var it in items) if (it.tween != null) it.tween.DoKill();
        }
    }
}
