// Stand-in for RootMotion PuppetMaster (RootMotion.Dynamics): holds the state the scripts set and the muscles' bodies;
// no ragdoll is simulated, but a dead puppet's muscles go limp (no longer kinematic), so gravity and pushes move them.
using UnityEngine;

namespace RootMotion.Dynamics
{
    public class PuppetMaster : MonoBehaviour
    {
        public enum State { Alive, Dead }

        public State state;
        public Muscle[] muscles = new Muscle[0];

        void Update()
        {
            if (state != State.Dead) return;
            foreach (var m in muscles) m.rigidbody.isKinematic = false;
        }
    }

    [System.Serializable]
    public class Muscle
    {
        public Rigidbody rigidbody;
    }
}
