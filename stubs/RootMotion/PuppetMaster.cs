// Stand-in for RootMotion PuppetMaster (RootMotion.Dynamics): holds the state the scripts set; no ragdoll is simulated.
using UnityEngine;

namespace RootMotion.Dynamics
{
    public class PuppetMaster : MonoBehaviour
    {
        public enum State { Alive, Dead }

        public State state;
    }
}
