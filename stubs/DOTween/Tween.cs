// Stand-in for DOTween's Tween, Tweener and Sequence: a tween is a timeline position moved by TweenManager (or by its
// parent sequence); tweeners ease a value from the start read at startup to the end value, sequences run nested tweens
// and callbacks at their positions, in order.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public abstract class Tween
    {
        public object id;
        public object target;
        public TweenCallback onStart, onPlay, onUpdate, onStepComplete, onComplete, onKill;

        internal bool isIndependentUpdate;
        internal Ease easeType;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool autoKill = true, isRelative;

        internal bool active = true, isPlaying = true, startupDone, isComplete;
        internal float delayElapsed, elapsed, posInLoop;
        internal int completedLoops;
        internal bool needsFresh = true;
        internal Sequence sequenceParent;

        internal abstract float LoopDuration { get; }
        internal float FullDuration => loops < 0 ? float.PositiveInfinity : LoopDuration * Math.Max(loops, 1);
        internal virtual void Startup() { }
        internal abstract void Render(float from, float to, int loop, bool fresh);
        internal abstract void RenderRewind();

        internal void Step(float dt)
        {
            if (dt < 1e-6f && dt > -1e-6f) return; // DOTween skips updates with ~0 delta
            if (delayElapsed < delay)
            {
                delayElapsed += dt;
                if (delayElapsed < delay) return;
                dt = delayElapsed - delay;
                delayElapsed = delay;
            }
            Goto(elapsed + dt);
        }

        // Moves forward to total time t (loops included), firing callbacks in order.
        internal void Goto(float t)
        {
            if (!active || isComplete) return;
            if (!startupDone)
            {
                startupDone = true;
                Startup();
                onStart?.Invoke();
                if (!active) return;
            }
            float d = LoopDuration, full = FullDuration;
            if (t < elapsed) t = elapsed;
            bool completes = t >= full;
            int loop; float pos;
            if (completes) { t = full; loop = Math.Max(loops, 1) - 1; pos = d; }
            else if (d <= 0) { loop = completedLoops; pos = 0; }
            else { loop = (int)(t / d); pos = t - loop * d; if (loop < completedLoops) { loop = completedLoops; pos = d; } }

            float from = posInLoop;
            while (completedLoops < loop)
            {
                Render(from, d, completedLoops, needsFresh);
                if (!active) return;
                completedLoops++;
                onStepComplete?.Invoke();
                if (!active) return;
                from = 0; needsFresh = true;
            }
            Render(from, pos, loop, needsFresh);
            needsFresh = false;
            if (!active) return;
            elapsed = t; posInLoop = pos;
            onUpdate?.Invoke();
            if (completes && active && !isComplete)
            {
                isComplete = true;
                isPlaying = false;
                completedLoops = Math.Max(loops, 1);
                onStepComplete?.Invoke();
                onComplete?.Invoke();
                if (autoKill && sequenceParent == null) DoKill();
            }
        }

        internal void ResetTo0()
        {
            if (startupDone) RenderRewind();
            elapsed = 0; posInLoop = 0; completedLoops = 0; isComplete = false; needsFresh = true;
        }

        internal void DoKill()
        {
            if (!active) return;
            active = false;
            isPlaying = false;
            if (this is Sequence s) s.KillNested();
            onKill?.Invoke();
        }
    }

    public abstract class Tweener : Tween
    {
        internal float duration;
        internal override float LoopDuration => duration;
    }

    internal sealed class ValueTweener<T> : Tweener
    {
        readonly Func<T> getter;
        readonly Action<T> setter;
        readonly Func<T, T, float, T> lerp; // must return exactly b at t == 1
        readonly Func<T, T, T> add;
        T start, end;

        public ValueTweener(Func<T> getter, Action<T> setter, T end, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            this.getter = getter; this.setter = setter; this.end = end; this.duration = duration; this.lerp = lerp; this.add = add;
            easeType = DOTween.defaultEaseType;
            TweenManager.Add(this);
        }

        internal override void Startup()
        {
            start = getter();
            if (isRelative && add != null) end = add(start, end);
        }

        internal override void Render(float from, float to, int loop, bool fresh)
        {
            float p = duration > 0 ? to / duration : 1f;
            if (p > 1f) p = 1f;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) p = 1f - p;
            Apply(EaseCurves.Evaluate(easeType, p));
        }

        internal override void RenderRewind() => Apply(0f);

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
        float duration, lastInsert;

        internal Sequence()
        {
            easeType = Ease.Linear;
            TweenManager.Add(this);
        }

        internal override float LoopDuration => duration;

        internal void InsertTween(float at, Tween t, bool prepend = false)
        {
            if (t == null || t == this || t.sequenceParent != null || !t.active) return;
            TweenManager.Remove(t);
            t.sequenceParent = this;
            at += t.delay;
            t.delay = 0;
            float len = t.FullDuration;
            if (prepend)
            {
                foreach (var i in items) i.start += len;
                duration += len;
                items.Insert(0, new Item { start = 0, tween = t });
                lastInsert = 0;
                return;
            }
            Place(new Item { start = at, tween = t });
            lastInsert = at;
            duration = Math.Max(duration, at + len);
        }

        internal void InsertCallback(float at, TweenCallback cb, bool prepend = false)
        {
            if (prepend) { items.Insert(0, new Item { start = 0, callback = cb }); return; }
            Place(new Item { start = at, callback = cb });
            duration = Math.Max(duration, at);
        }

        internal void AddInterval(float interval, bool prepend)
        {
            if (prepend) foreach (var i in items) i.start += interval;
            else lastInsert = duration;
            duration += interval;
        }

        internal float AppendPosition => duration;
        internal float LastInsert => lastInsert;

        void Place(Item it)
        {
            int idx = items.Count;
            while (idx > 0 && items[idx - 1].start > it.start) idx--;
            items.Insert(idx, it);
        }

        internal override void Render(float from, float to, int loop, bool fresh)
        {
            if (easeType != Ease.Linear && duration > 0)
            {
                from = duration * EaseCurves.Evaluate(easeType, from / duration);
                to = duration * EaseCurves.Evaluate(easeType, to / duration);
            }
            if (fresh && loop > 0) RenderRewind();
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

        internal override void RenderRewind()
        {
            for (int i = items.Count - 1; i >= 0; i--)
                if (items[i].tween != null && items[i].tween.active) items[i].tween.ResetTo0();
        }

        internal void KillNested()
        {
            foreach (var it in items) if (it.tween != null) it.tween.DoKill();
        }
    }
}
