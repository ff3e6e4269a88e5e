// Stand-in for Unity's Animator, AnimatorStateInfo and StateMachineBehaviour:
// parameters, layer weights and the state machine behaviours the host adds are kept; nothing animates.
// Host API (not Unity): Animator.AddState, Animator.EnterState, Animator.ExitState.
// A state added with AddState is entered by its trigger and left after its length in scaled time.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// This struct carries no data in the stub, while Unity's holds the state's hashes, length,
    /// speed and normalizedTime.
    /// </summary>
    public struct AnimatorStateInfo
    {
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        // Per-animator state; a clone (whose copied reference still names the original) gets its own copy,
        // with its own instances of the behaviours, as Unity gives each Animator its own.
        sealed class State
        {
            public Animator owner;
            public Dictionary<int, float> floats = new Dictionary<int, float>();
            public Dictionary<int, int> ints = new Dictionary<int, int>();
            public Dictionary<int, bool> bools = new Dictionary<int, bool>();
            public Dictionary<int, float> layerWeights = new Dictionary<int, float>();
            public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
            public List<(string state, int index)> bindings = new List<(string, int)>();
            public List<(string trigger, string state, float length, int layer)> transitions = new List<(string, string, float, int)>();
            public State CopyFor(Animator a) => new State
            {
                owner = a, floats = new Dictionary<int, float>(floats), ints = new Dictionary<int, int>(ints), bools = new Dictionary<int, bool>(bools),
                layerWeights = new Dictionary<int, float>(layerWeights),
                behaviours = behaviours.ConvertAll(b => b != null ? Instantiate(b) : null),
                bindings = new List<(string, int)>(bindings), transitions = new List<(string, string, float, int)>(transitions),
            };
        }

        static readonly List<(Animator animator, string state, int layer, float at)> s_Exits = new List<(Animator, string, int, float)>();
        static Animator()
        {
            Engine.FrameStarted += () =>
            {
                foreach (var e in s_Exits.ToArray())
                    if (Time.time >= e.at && s_Exits.Remove(e) && e.animator != null) e.animator.ExitState(e.state, e.layer);
            };
            Engine.Resetting += s_Exits.Clear;
        }
        State m_State;
        State S
        {
            get
            {
                if (m_State == null) m_State = new State { owner = this };
                else if (m_State.owner != (object)this) m_State = m_State.CopyFor(this);
                return m_State;
            }
        }
        Dictionary<int, float> floats => S.floats;
        Dictionary<int, int> ints => S.ints;
        Dictionary<int, bool> bools => S.bools;
        Dictionary<int, float> layerWeights => S.layerWeights;
        List<StateMachineBehaviour> behaviours => S.behaviours;

        public Vector3 rootPosition { get => transform.position; set => transform.position = value; }

        public static int StringToHash(string name)
        {
            unchecked
            {
                uint h = 2166136261;
                foreach (char c in name) { h ^= c; h *= 16777619; }
                return (int)h;
            }
        }

        public void SetFloat(string name, float value) => floats[StringToHash(name)] = value;
        public void SetFloat(string name, float value, float dampTime, float deltaTime) => SetFloat(StringToHash(name), value, dampTime, deltaTime);
        public void SetFloat(int id, float value, float dampTime, float deltaTime)
        {
            float cur = GetFloat(id);
            floats[id] = dampTime > 0f ? cur + (value - cur) * Mathf.Clamp01(deltaTime / dampTime) : value;
        }
        public float GetFloat(string name) => GetFloat(StringToHash(name));
        public float GetFloat(int id) => floats.TryGetValue(id, out var v) ? v : 0f;

        public void SetInteger(string name, int value) => ints[StringToHash(name)] = value;

        public void SetBool(string name, bool value) => bools[StringToHash(name)] = value;
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public bool GetBool(int id) => bools.TryGetValue(id, out var v) && v;

        public void SetTrigger(string name)
        {
            // The trigger stays true until ResetTrigger is called, while Unity clears a trigger as
            // soon as a transition consumes it.
            bools[StringToHash(name)] = true;
            foreach (var t in S.transitions.ToArray())
            {
                if (t.trigger != name) continue;
                EnterState(t.state, t.layer);
                s_Exits.Add((this, t.state, t.layer, Time.time + t.length));
            }
        }
        public void ResetTrigger(string name) => bools[StringToHash(name)] = false;

        public void SetLayerWeight(int layerIndex, float weight) => layerWeights[layerIndex] = weight;

        public T GetBehaviour<T>() where T : StateMachineBehaviour
        {
            foreach (var b in behaviours) if (b is T t) return t;
            return null;
        }
        public T[] GetBehaviours<T>() where T : StateMachineBehaviour
        {
            var l = new List<T>();
            foreach (var b in behaviours) if (b is T t) l.Add(t);
            return l.ToArray();
        }

        // Host API (not Unity).
        public void AddState(string stateName, string trigger, float length, int layer, params StateMachineBehaviour[] stateBehaviours)
        {
            foreach (var b in stateBehaviours)
            {
                if (!behaviours.Contains(b)) behaviours.Add(b);
                S.bindings.Add((stateName, behaviours.IndexOf(b)));
            }
            if (trigger != null) S.transitions.Add((trigger, stateName, length, layer));
        }
        IEnumerable<StateMachineBehaviour> BehavioursOf(string stateName)
        {
            foreach (var (state, index) in S.bindings.ToArray()) if (state == stateName) yield return behaviours[index];
        }
        public void EnterState(string stateName, int layer = 0)
        {
            foreach (var b in BehavioursOf(stateName)) b.OnStateEnter(this, new AnimatorStateInfo(), layer);
        }
        public void ExitState(string stateName, int layer = 0)
        {
            foreach (var b in BehavioursOf(stateName)) b.OnStateExit(this, new AnimatorStateInfo(), layer);
        }
    }
}
