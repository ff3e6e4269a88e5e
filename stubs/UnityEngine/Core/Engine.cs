// Stand-in for Unity's player loop (not a Unity API): Engine drives frames, Time holds the simulated clock, Lifecycle raises Awake/OnEnable/Start/OnDisable/OnDestroy.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static float FrameStep = 1f / 60f;
        public static bool QuitRequested;
        public static event Action FrameStarted;
        public static event Action AfterUpdate;
        public static event Action<float> FixedStepped;
        public static event Action FrameEnded;
        public static event Action Resetting;
        internal static bool s_InFrame;

        static void Raise(Action a) { if (a == null) return; foreach (Action h in a.GetInvocationList()) { try { h(); } catch (Exception e) { Debug.LogException(e); } } }

        public static void Step()
        {
            s_InFrame = true;
            try
            {
                Time.frameCount++;
                // Each frame advances by the fixed FrameStep rather than measured real time, so
                // deltaTime is the same every frame for a given timeScale.
                Time.s_UnscaledDelta = FrameStep;
                Time.s_Unscaled += FrameStep;
                Time.s_Delta = FrameStep * Time.timeScale;
                Time.s_Time += Time.s_Delta;
                Raise(FrameStarted);
                Lifecycle.RunStarts();
                int rounds = 0;
                while (Time.fixedDeltaTime > 0 && Time.s_Fixed + Time.fixedDeltaTime <= Time.s_Time + 1e-7 && rounds++ < 1000)
                {
                    Time.s_Fixed += Time.fixedDeltaTime;
                    Time.s_InFixed = true;
                    try
                    {
                        Lifecycle.RunPhase(m => m.m_FixedUpdate);
                        var fs = FixedStepped;
                        if (fs != null) foreach (Action<float> h in fs.GetInvocationList()) { try { h(Time.fixedDeltaTime); } catch (Exception e) { Debug.LogException(e); } }
                    }
                    finally { Time.s_InFixed = false; }
                }
                // Unity bounds catch-up with Time.maximumDeltaTime; here up to 1000 fixed steps
                // run in one frame, after which fixed time jumps to frame time and the remaining
                // steps are skipped.
                if (rounds >= 1000) Time.s_Fixed = Time.s_Time;
                Lifecycle.RunStarts();
                Lifecycle.RunPhase(m => m.m_Update);
                Invokes.Tick();
                Coroutines.Tick(Coroutine.Wait.Frame);
                Coroutines.Tick(Coroutine.Wait.Time);
                Coroutines.Tick(Coroutine.Wait.Custom);
                Raise(AfterUpdate);
                Lifecycle.RunPhase(m => m.m_LateUpdate);
                Coroutines.TickEndOfFrame();
                // Pending destroys run after end-of-frame coroutines, so those coroutines still
                // see objects destroyed this frame; Unity destroys them before rendering, ahead of
                // WaitForEndOfFrame.
                Lifecycle.ProcessDestroys();
                SceneManager.ProcessPending();
                Raise(FrameEnded);
            }
            finally { s_InFrame = false; }
        }

        public static void Run(int frames) { for (int i = 0; i < frames; i++) Step(); }

        // extra host helper: build objects with Awake/OnEnable deferred until build returns (as a scene or prefab load does)
        public static void Build(Action build)
        {
            Lifecycle.BeginDefer();
            try { build(); }
            finally { Lifecycle.EndDefer(); }
        }

        // extra host helper: add a behaviour whose Awake has already run (a try that begins behind a check made in Awake);
        // OnEnable, Start and the rest of its lifecycle follow as usual
        public static T AddAwoken<T>(GameObject go) where T : MonoBehaviour
        {
            T mb = null;
            Build(() => { mb = go.AddComponent<T>(); mb.m_Awoken = true; mb.Bind(); });
            return mb;
        }

        // extra host helper: make a GameObject a prefab asset: no lifecycle, not in any scene, not found by Find; Instantiate it to get live copies
        public static GameObject MakePrefab(GameObject go)
        {
            if (Object.IsNull(go)) return go;
            go.m_Asset = true;
            if (go.transform.parent != null) go.transform.SetParent(null, false);
            Lifecycle.RefreshTree(go);
            return go;
        }

        public static void Reset()
        {
            foreach (var go in Lifecycle.s_All.Where(g => g.transform.parent == null).ToList())
                try { Lifecycle.DestroyNow(go); } catch (Exception e) { Debug.LogException(e); }
            Lifecycle.Clear();
            Coroutines.Clear();
            Invokes.Clear();
            SceneManager.ResetState();
            Resources.ResetState();
            PlayerPrefs.ResetState();
            Random.ResetState();
            Time.ResetState();
            Application.ResetState();
            FrameStep = 1f / 60f;
            QuitRequested = false;
            Raise(Resetting);
        }
    }

    public static class Time
    {
        internal static double s_Time, s_Unscaled, s_Fixed, s_LevelLoad;
        internal static float s_Delta, s_UnscaledDelta;
        internal static bool s_InFixed;
        static float s_TimeScale = 1f;

        public static float time => (float)(s_InFixed ? s_Fixed : s_Time);
        public static float deltaTime => s_InFixed ? fixedDeltaTime : s_Delta;
        public static float unscaledTime => (float)s_Unscaled;
        public static float unscaledDeltaTime => s_InFixed ? fixedDeltaTime : s_UnscaledDelta;
        public static float timeScale
        {
            get => s_TimeScale;
            // Only negative values are rejected here; Unity also rejects values above 100.
            set { if (value < 0) { Debug.LogError("Time.timeScale can't be negative"); return; } s_TimeScale = value; }
        }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeSinceLevelLoad => (float)(s_Time - s_LevelLoad);
        public static int frameCount { get; internal set; }
        /// <summary>
        /// Follows the simulated unscaled clock, so it does not advance between steps; Unity
        /// reports real time since startup.
        /// </summary>
        public static float realtimeSinceStartup => (float)s_Unscaled;

        internal static void ResetState()
        {
            s_Time = s_Unscaled = s_Fixed = s_LevelLoad = 0; s_Delta = s_UnscaledDelta = 0; s_InFixed = false;
            s_TimeScale = 1f; fixedDeltaTime = 0.02f; frameCount = 0;
        }
    }

    internal static class Lifecycle
    {
        internal static readonly List<GameObject> s_All = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static int s_DeferDepth;
        static readonly List<GameObject> s_DeferredObjects = new List<GameObject>();
        static readonly List<Component> s_DeferredComponents = new List<Component>();
        class PendingDestroy { public Object Obj; public double Due; }
        static readonly List<PendingDestroy> s_Pending = new List<PendingDestroy>();

        internal static void Register(GameObject go)
        {
            s_All.Add(go);
            if (s_DeferDepth > 0) { go.m_Deferred = true; s_DeferredObjects.Add(go); }
        }

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour mb) s_Behaviours.Add(mb);
            if (s_DeferDepth > 0) { if (!c.m_GameObject.m_Deferred) { c.m_Deferred = true; s_DeferredComponents.Add(c); } return; }
            Refresh(c);
        }

        internal static void BeginDefer() => s_DeferDepth++;
        internal static void EndDefer()
        {
            if (--s_DeferDepth > 0) return;
            var objs = s_DeferredObjects.ToList(); var comps = s_DeferredComponents.ToList();
            s_DeferredObjects.Clear(); s_DeferredComponents.Clear();
            foreach (var g in objs) g.m_Deferred = false;
            foreach (var c in comps) c.m_Deferred = false;
            foreach (var g in objs)
                foreach (var c in g.m_Components.ToList()) Refresh(c);
            foreach (var c in comps) Refresh(c);
        }

        internal static void Refresh(Component c)
        {
            if (c.m_Destroyed || c.m_GameObject == null) return;
            bool live = !c.m_Deferred && c.m_GameObject.IsLive;
            var mb = c as MonoBehaviour;
            if (live && !c.m_Awoken)
            {
                c.m_Awoken = true;
                try { c.CoreAwake(); } catch (Exception e) { Debug.LogException(e); }
                if (mb != null) { mb.Bind(); Messages.Call(mb, "Awake"); }
                if (c.m_Destroyed) return;
                live = !c.m_Deferred && c.m_GameObject.IsLive;
            }
            bool en = live && c.IsEnabledFlag;
            if (en && !c.m_EnabledState)
            {
                c.m_EnabledState = true;
                try { c.CoreEnable(); } catch (Exception e) { Debug.LogException(e); }
                if (mb != null) Messages.Call(mb, "OnEnable");
            }
            else if (!en && c.m_EnabledState)
            {
                c.m_EnabledState = false;
                try { c.CoreDisable(); } catch (Exception e) { Debug.LogException(e); }
                if (mb != null) Messages.Call(mb, "OnDisable");
            }
            if (mb != null && !c.m_GameObject.activeInHierarchy) Coroutines.StopOwner(mb);
        }

        internal static void RefreshTree(GameObject go)
        {
            foreach (var g in go.SelfAndDescendants(true).ToList())
                foreach (var c in g.m_Components.ToList()) Refresh(c);
        }

        internal static void RunStarts()
        {
            foreach (var mb in s_Behaviours.ToList())
            {
                if (mb.m_Started || !mb.m_EnabledState || mb.m_Destroyed) continue;
                mb.m_Started = true;
                Messages.Call(mb, "Start");
            }
        }

        internal static void RunPhase(Func<MonoBehaviour, Action> pick)
        {
            s_Behaviours.RemoveAll(m => m.m_Destroyed);
            foreach (var mb in s_Behaviours.ToList())
            {
                if (!mb.m_Started || !mb.m_EnabledState || mb.m_Destroyed) continue;
                var a = pick(mb);
                if (a == null) continue;
                try { a(); } catch (Exception e) { Debug.LogException(e); }
            }
        }

        internal static IEnumerable<GameObject> LiveObjects() => s_All.Where(g => !g.m_Destroyed && g.activeInHierarchy && !g.IsAsset).ToList();

        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
        {
            var objs = s_All.Where(g => !g.m_Destroyed && !g.IsAsset && (includeInactive || g.activeInHierarchy)).ToList();
            if (type.IsAssignableFrom(typeof(GameObject)) && type != typeof(object) && !typeof(Component).IsAssignableFrom(type)) return objs;
            return objs.SelectMany(g => g.m_Components).Where(c => type.IsInstanceOfType(c) && !c.m_Destroyed).Cast<Object>().ToList();
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (s_Pending.Any(p => p.Obj == (object)obj && p.Due <= Time.s_Time + t)) return;
            s_Pending.Add(new PendingDestroy { Obj = obj, Due = Time.s_Time + Math.Max(0, t) });
        }

        internal static void ProcessDestroys()
        {
            var due = s_Pending.Where(p => p.Due <= Time.s_Time + 1e-6).ToList();
            s_Pending.RemoveAll(p => due.Contains(p));
            foreach (var p in due) if (!Object.IsNull(p.Obj)) DestroyNow(p.Obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            switch (obj)
            {
                case GameObject go:
                    var objs = go.SelfAndDescendants(true).ToList();
                    var comps = objs.SelectMany(g => g.m_Components).ToList();
                    foreach (var c in comps) Disable(c);
                    foreach (var c in comps) DestroyMessage(c);
                    if (go.transform.parent != null) go.transform.parent.m_Children.Remove(go.transform);
                    foreach (var g in objs) { g.m_Destroyed = true; s_All.Remove(g); }
                    foreach (var c in comps) { c.m_Destroyed = true; if (c is MonoBehaviour mb) { Coroutines.StopOwner(mb); Invokes.Cancel(mb, null); } }
                    break;
                // Destroying a Transform is ignored silently here; Unity also refuses it but logs
                // an error.
                case Transform _:
                    break;
                case Component comp:
                    Disable(comp);
                    DestroyMessage(comp);
                    comp.m_GameObject?.m_Components.Remove(comp);
                    comp.m_Destroyed = true;
                    if (comp is MonoBehaviour m) { Coroutines.StopOwner(m); Invokes.Cancel(m, null); }
                    break;
                case ScriptableObject so:
                    Messages.Call(so, "OnDisable");
                    Messages.Call(so, "OnDestroy");
                    so.m_Destroyed = true;
                    break;
                default:
                    obj.m_Destroyed = true;
                    break;
            }
        }

        static void Disable(Component c)
        {
            if (!c.m_EnabledState) return;
            c.m_EnabledState = false;
            try { c.CoreDisable(); } catch (Exception e) { Debug.LogException(e); }
            if (c is MonoBehaviour mb) Messages.Call(mb, "OnDisable");
        }
        static void DestroyMessage(Component c)
        {
            if (!c.m_Awoken) return;
            try { c.CoreDestroy(); } catch (Exception e) { Debug.LogException(e); }
            if (c is MonoBehaviour mb) Messages.Call(mb, "OnDestroy");
        }

        internal static void Clear()
        {
            foreach (var g in s_All) { g.m_Destroyed = true; foreach (var c in g.m_Components) c.m_Destroyed = true; }
            s_All.Clear(); s_Behaviours.Clear(); s_Pending.Clear(); s_DeferredObjects.Clear(); s_DeferredComponents.Clear(); s_DeferDepth = 0;
        }
    }
}
