// Stand-in for Unity's UnityEngine.Events (UnityEvent, UnityEvent<T..>, UnityAction): listener lists that Invoke calls in order.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public abstract class UnityEventBase
    {
        internal List<Delegate> m_Listeners = new List<Delegate>();
        internal void Add(Delegate d) { if (d != null) m_Listeners.Add(d); }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        /// <summary>
        /// Runs only listeners added in code; Unity also runs persistent listeners set in the
        /// Inspector.
        /// </summary>
        public void Invoke() { foreach (UnityAction a in m_Listeners.ToArray()) a(); }
    }
    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void Invoke(T0 a0) { foreach (UnityAction<T0> a in m_Listeners.ToArray()) a(a0); }
    }
}
