// Stand-in for Unity's UnityEngine.MonoBehaviour, coroutines and yield instructions: message methods found by reflection, coroutine and Invoke scheduling driven by Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Started;
        internal Action m_Update, m_LateUpdate, m_FixedUpdate;
        internal bool m_Bound;

        internal void Bind()
        {
            if (m_Bound) return;
            m_Bound = true;
            m_Update = Messages.Bind(this, "Update");
            m_LateUpdate = Messages.Bind(this, "LateUpdate");
            m_FixedUpdate = Messages.Bind(this, "FixedUpdate");
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (m_GameObject == null || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutines.Start(this, routine, null, false);
        }
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var mi = Messages.Find(GetType(), methodName, value == null ? 0 : 1) ?? Messages.Find(GetType(), methodName, value == null ? 1 : 0);
            if (mi == null || !typeof(IEnumerator).IsAssignableFrom(mi.ReturnType)) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var routine = (IEnumerator)mi.Invoke(this, mi.GetParameters().Length == 1 ? new[] { value } : null);
            if (m_GameObject == null || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutines.Start(this, routine, methodName, false);
        }
        public void StopCoroutine(string methodName) => Coroutines.Stop(this, c => c.m_MethodName == methodName);

        /// <summary>
        /// A repeat rate of zero or less makes this a single delayed call in this stub, because
        /// Invokes.Tick marks the entry dead after calling it once; Unity instead throws for a
        /// repeat rate that is not above a small positive limit and schedules nothing.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Invokes.Add(this, methodName, time, repeatRate);
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { None, Frame, Time, EndOfFrame, Child, Custom }
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_MethodName;
        internal bool m_Nested, m_Done;
        internal Wait m_Wait;
        internal double m_Until;
        internal int m_Frame;
        internal object m_WaitObj;
        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        double m_WaitUntil = -1;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (m_WaitUntil < 0) m_WaitUntil = Time.s_Unscaled + waitTime;
                bool wait = Time.s_Unscaled < m_WaitUntil - 1e-7;
                if (!wait) m_WaitUntil = -1;
                return wait;
            }
        }
        public override void Reset() { m_WaitUntil = -1; }
    }

    internal static class Coroutines
    {
        internal static readonly List<Coroutine> s_Active = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName, bool nested)
        {
            var co = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName, m_Nested = nested };
            s_Active.Add(co);
            Resume(co);
            return co;
        }

        static bool OwnerAlive(Coroutine co) => !Object.IsNull(co.m_Owner) && co.m_Owner.m_GameObject != null && co.m_Owner.m_GameObject.activeInHierarchy;

        internal static void Resume(Coroutine co)
        {
            int guard = 0;
            while (!co.m_Done)
            {
                if (!OwnerAlive(co)) { Kill(co); return; }
                bool more;
                try { more = co.m_Routine.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; }
                if (co.m_Done) return;
                if (!more) { Finish(co); return; }
                object y = co.m_Routine.Current;
                co.m_Frame = Time.frameCount;
                co.m_WaitObj = null;
                switch (y)
                {
                    case null: co.m_Wait = Coroutine.Wait.Frame; return;
                    case WaitForSeconds ws: co.m_Wait = Coroutine.Wait.Time; co.m_Until = Time.s_Time + ws.m_Seconds; return;
                    case WaitForEndOfFrame _: co.m_Wait = Coroutine.Wait.EndOfFrame; return;
                    case Coroutine c:
                        if (c.m_Done) break;
                        co.m_Wait = Coroutine.Wait.Child; co.m_WaitObj = c; return;
                    case CustomYieldInstruction cy:
                        bool keep;
                        try { keep = cy.keepWaiting; } catch (Exception e) { Debug.LogException(e); Finish(co); return; }
                        if (!keep) break;
                        co.m_Wait = Coroutine.Wait.Custom; co.m_WaitObj = cy; return;
                    case IEnumerator e:
                        var child = new Coroutine { m_Owner = co.m_Owner, m_Routine = e, m_Nested = true };
                        s_Active.Add(child);
                        co.m_Wait = Coroutine.Wait.Child; co.m_WaitObj = child;
                        Resume(child);
                        if (!child.m_Done || co.m_Done || co.m_Wait != Coroutine.Wait.Child || co.m_WaitObj != child) return;
                        break;
                    default: co.m_Wait = Coroutine.Wait.Frame; return;
                }
                if (++guard > 100000) { co.m_Wait = Coroutine.Wait.Frame; return; }
            }
        }

        static void Finish(Coroutine co)
        {
            co.m_Done = true;
            s_Active.Remove(co);
            foreach (var w in s_Active.Where(w => w.m_Wait == Coroutine.Wait.Child && w.m_WaitObj == co).ToList())
                if (!w.m_Done) Resume(w);
        }

        static void Kill(Coroutine co)
        {
            if (co.m_Done) return;
            co.m_Done = true;
            s_Active.Remove(co);
            if (co.m_Wait == Coroutine.Wait.Child && co.m_WaitObj is Coroutine c && c.m_Nested) Kill(c);
        }

        internal static void Stop(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (var co in s_Active.Where(c => c.m_Owner == (object)owner && !c.m_Nested && match(c)).ToList()) Kill(co);
        }
        internal static void StopOwner(MonoBehaviour owner)
        {
            foreach (var co in s_Active.Where(c => (object)c.m_Owner == owner).ToList()) Kill(co);
        }

        internal static void Tick(Coroutine.Wait kind)
        {
            foreach (var co in s_Active.ToList())
            {
                if (co.m_Done || co.m_Wait != kind) continue;
                if (!OwnerAlive(co)) { Kill(co); continue; }
                bool go;
                switch (kind)
                {
                    case Coroutine.Wait.Frame: go = co.m_Frame < Time.frameCount; break;
                    case Coroutine.Wait.Time: go = co.m_Frame < Time.frameCount && Time.s_Time >= co.m_Until - 1e-6; break;
                    case Coroutine.Wait.Custom:
                        if (co.m_Frame >= Time.frameCount) { go = false; break; }
                        try { go = !((CustomYieldInstruction)co.m_WaitObj).keepWaiting; } catch (Exception e) { Debug.LogException(e); Kill(co); continue; }
                        break;
                    case Coroutine.Wait.EndOfFrame: go = true; break;
                    default: go = false; break;
                }
                if (go) { co.m_Wait = Coroutine.Wait.None; Resume(co); }
            }
        }
        internal static void TickEndOfFrame()
        {
            var list = s_Active.Where(c => c.m_Wait == Coroutine.Wait.EndOfFrame).ToList();
            foreach (var co in list)
            {
                if (co.m_Done || co.m_Wait != Coroutine.Wait.EndOfFrame) continue;
                co.m_Wait = Coroutine.Wait.None;
                Resume(co);
            }
        }
        internal static void Clear() => s_Active.Clear();
    }

    internal static class Invokes
    {
        class Entry { public MonoBehaviour Owner; public string Name; public double Due; public float Rate; public bool Dead; }
        static readonly List<Entry> s_List = new List<Entry>();

        internal static void Add(MonoBehaviour owner, string name, float time, float rate)
        {
            s_List.Add(new Entry { Owner = owner, Name = name, Due = Time.s_Time + Math.Max(0, time), Rate = rate });
        }
        internal static void Cancel(MonoBehaviour owner, string name)
        {
            foreach (var e in s_List) if (e.Owner == (object)owner && (name == null || e.Name == name)) e.Dead = true;
            s_List.RemoveAll(e => e.Dead);
        }
        internal static void Tick()
        {
            foreach (var e in s_List.OrderBy(x => x.Due).ToList())
            {
                if (e.Dead) continue;
                if (Object.IsNull(e.Owner)) { e.Dead = true; continue; }
                if (Time.s_Time < e.Due - 1e-6) continue;
                if (e.Rate > 0) e.Due += e.Rate; else e.Dead = true;
                if (!Messages.Call(e.Owner, e.Name)) Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Name + " couldn't be called.");
            }
            s_List.RemoveAll(e => e.Dead);
        }
        internal static void Clear() => s_List.Clear();
    }

    internal static class Messages
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Cache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, int argc)
        {
            var key = (type, name, argc);
            if (s_Cache.TryGetValue(key, out var mi)) return mi;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(Object); t = t.BaseType)
            {
                mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argc && !m.IsGenericMethodDefinition);
                if (mi != null) break;
            }
            s_Cache[key] = mi;
            return mi;
        }

        internal static Action Bind(MonoBehaviour mb, string name)
        {
            var mi = Find(mb.GetType(), name, 0);
            if (mi == null) return null;
            if (mi.ReturnType == typeof(void)) return (Action)Delegate.CreateDelegate(typeof(Action), mb, mi);
            return () => Call(mb, name);
        }

        internal static bool Call(object target, string name)
        {
            var mi = Find(target.GetType(), name, 0);
            if (mi == null) return false;
            Invoke(target, mi, null);
            return true;
        }

        internal static void Invoke(object target, MethodInfo mi, object[] args)
        {
            try
            {
                var r = mi.Invoke(target, args);
                if (r is IEnumerator e && target is MonoBehaviour mb && mb.m_GameObject != null && mb.m_GameObject.activeInHierarchy)
                    Coroutines.Start(mb, e, null, false);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
        }

        internal static bool Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
        {
            bool any = false;
            if (!Object.IsNull(go) && go.activeInHierarchy)
            {
                foreach (var mb in go.m_Components.OfType<MonoBehaviour>().ToList())
                {
                    if (Object.IsNull(mb)) continue;
                    var t = mb.GetType();
                    var mi = hasValue ? (Find(t, name, 1) ?? Find(t, name, 0)) : (Find(t, name, 0) ?? Find(t, name, 1));
                    if (mi == null) continue;
                    any = true;
                    Invoke(mb, mi, mi.GetParameters().Length == 1 ? new[] { value } : null);
                }
            }
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
            return any;
        }
    }
}
