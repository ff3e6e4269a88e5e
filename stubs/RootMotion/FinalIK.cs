// Stand-in for RootMotion Final IK (RootMotion.FinalIK): the IK components and solvers hold the values
// the scripts set; solving moves no bone, it only runs the solver's OnPostUpdate hook. The AimController
// turns its character toward its target.
using UnityEngine;

namespace RootMotion.FinalIK
{
    public abstract class IKSolver
    {
        public delegate void UpdateDelegate();

        public Vector3 IKPosition;
        public float IKPositionWeight = 1f;
        public UpdateDelegate OnPostUpdate;

        public void Update()
        {
            OnPostUpdate?.Invoke();
        }

        [System.Serializable]
        public class Bone
        {
            public Transform transform;
        }
    }

    public class IKSolverAim : IKSolver
    {
        public Transform transform;
        public Bone[] bones = new Bone[0];
    }

    public class IKSolverLookAt : IKSolver
    {
    }

    [System.Serializable]
    public class IKEffector
    {
        public Transform bone;
        public Vector3 position;
        public float positionWeight;
    }

    public enum FullBodyBipedChain { RightArm }

    public class IKMappingLimb
    {
        public float maintainRotationWeight;
    }

    public class IKSolverFullBodyBiped : IKSolver
    {
        public IKEffector leftHandEffector { get; } = new IKEffector();
        public IKEffector rightHandEffector { get; } = new IKEffector();
        private readonly IKMappingLimb[] limbMappings = { new IKMappingLimb() };

        public IKMappingLimb GetLimbMapping(FullBodyBipedChain chain) => limbMappings[(int)chain];
    }

    // As in Final IK, an enabled IK component solves in LateUpdate.
    public class FullBodyBipedIK : MonoBehaviour
    {
        public IKSolverFullBodyBiped solver = new IKSolverFullBodyBiped();
        void LateUpdate() { solver.Update(); }
    }

    public class AimIK : MonoBehaviour
    {
        public IKSolverAim solver = new IKSolverAim();
        void LateUpdate() { solver.Update(); }
    }

    public class LookAtIK : MonoBehaviour
    {
        public IKSolverLookAt solver = new IKSolverLookAt();
        void LateUpdate() { solver.Update(); }
    }

    public class GrounderFBBIK : MonoBehaviour
    {
    }

    public class AimPoser : MonoBehaviour
    {
        public class Pose
        {
        }
    }

    // Turns its character toward the target (yaw only, no bones) while it has one, weight is above 0 and
    // DoRotation is set.
    public class AimController : MonoBehaviour
    {
        public AimIK ik;
        public Transform target;
        public float weight = 1f;
        public bool DoRotation = true;
        const float TurnSpeed = 360f; // degrees per second

        void LateUpdate()
        {
            if (target == null || weight <= 0f || !DoRotation) return;
            Vector3 to = target.position - transform.position;
            to.y = 0f;
            if (to.sqrMagnitude < 1e-6f) return;
            transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(to), TurnSpeed * Time.deltaTime);
        }
    }
}
