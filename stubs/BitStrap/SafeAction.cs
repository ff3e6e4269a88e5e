// Stand-in for BitStrap's SafeAction: a list of handlers; Call runs each one, and an exception in one is logged
// without stopping the others.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BitStrap
{
    public class SafeAction
    {
        readonly List<Action> actions = new List<Action>();

        public void Register(Action action) { if (action != null && !actions.Contains(action)) actions.Add(action); }

        public void Call()
        {
            foreach (var a in actions.ToArray())
            {
                try { a(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}
