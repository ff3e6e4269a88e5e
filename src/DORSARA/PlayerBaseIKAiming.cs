/*
 * Aims the player's arms and head at the crosshair with FinalIK solvers. Start disables the solver
 * components, and each LateUpdate updates them by hand in a fixed order. LateUpdate builds a
 * target at least 3 units from the player toward the crosshair and pulls it toward the body by
 * FullIkBlend when RayForWall finds a wall within 1.5 units. It then runs either the two-hand path
 * (AimIK, then full-body IK with the left hand held relative to the right, finished in
 * OnPostFBBIK) or the left-hand-only path. Player events swap the aim bones and transform when the
 * weapon changes, and fade the aim weight out and back in for reloads and empty-weapon melee.
 */
using DG.Tweening;
using RootMotion.FinalIK;
using UnityEngine;

namespace DORSARA
{
    public class PlayerBaseIKAiming : MonoBehaviour
    {
        /// <summary>
        /// Shortcuts to the FullBodyBipedIK hand effectors; they are only valid once Start has
        /// assigned ik.
        /// </summary>
        IKEffector lefthand
        {
            get
            {
                return ik.solver.leftHandEffector;
            }
        }
        IKEffector righthand
        {
            get
            {
                return ik.solver.rightHandEffector;
            }
        }

        [Tooltip("Reference to the AimIK component.")]
        public AimIK aim;
        [Tooltip("Reference to the LookAt component (only used for the head in this instance).")]
        public LookAtIK lookAt;
        [Tooltip("Reference to the Animator component.")]
        public Animator animator;
        [Tooltip("Time of cross-fading from pose to pose.")]
        public float crossfadeTime = 0.2f;
        [Tooltip("Will keep the aim target at a distance.")]
        public float minAimDistance = 0.5f;

        private AimPoser.Pose aimPose, lastPose;
        [SerializeField]
        private PlayerBase _playerBase = default;
        [SerializeField]
        private Transform _leftHandTransform = default;
        [SerializeField]
        private Transform _rightHandTransform = default;
        [SerializeField]
        private Transform _dualPistolHandTransform = default;
        [SerializeField]
        private LayerMask _layerMask = default;

        private bool _isReloading;
        /// <summary>
        /// Set by OnWeaponChanged; it chooses the LateUpdate IK path and turns off the left-hand
        /// rotation fix in OnPostFBBIK.
        /// </summary>
        private bool _isLeftHandOnlyWeapon;
        private PlayerAI _playerAI;

        FullBodyBipedIK ik;

        /// <summary>
        /// Disabling aim, lookAt, ik and the grounder stops their own updates, so LateUpdate
        /// controls the solver order; OnPostFBBIK is hooked to run after every FBBIK solve.
        /// </summary>
        void Start()
        {
            _playerAI = GetComponent<PlayerAI>();
            ik = GetComponent<FullBodyBipedIK>();
            ik.solver.OnPostUpdate += OnPostFBBIK;
            aim.enabled = false;
            lookAt.enabled = false;
            ik.enabled = false;
            _grounder.enabled = false;
            newTarget = _playerBase.CrosshairPosition.OnlyXZHeight();
        }

        [SerializeField]
        private GrounderFBBIK _grounder = default;

        /// <summary>
        /// Two-hand path: the left hand's offset and rotation are recorded in right-hand space
        /// before aim.solver.Update moves the right arm, then reapplied to the new right-hand pose
        /// so the off hand follows the gun.
        /// </summary>
        void LateUpdateIKStuff()
        {

            aim.solver.IKPosition = newTarget;

            var difference = lefthand.bone.position - righthand.bone.position;
            var differenceRelative = righthand.bone.InverseTransformDirection(difference);

            //This will be used in _postik to ensure the off hand stays in the same position relative to the main hand
            lefthandRotationRelative = Quaternion.Inverse(righthand.bone.rotation) * lefthand.bone.rotation;

            aim.solver.Update();

            // The left-hand effector goes to the stored offset from the moved right hand, and the
            // right hand is pinned where AimIK left it; both use full weight so the FBBIK solve
            // keeps them.
            lefthand.position = righthand.bone.position + righthand.bone.TransformDirection(differenceRelative);
            lefthand.positionWeight = 1;
            righthand.position = righthand.bone.position;
            righthand.positionWeight = 1;

            //CLAMP RIGHT HAND
            ik.solver.GetLimbMapping(FullBodyBipedChain.RightArm).maintainRotationWeight = 1f;

            // This solve triggers OnPostFBBIK, which then restores the left hand's rotation.
            ik.solver.Update();
        }

        /// <summary>
        /// Bone chains that OnWeaponChanged places in aim.solver.bones: the right-hand chain for
        /// most weapons, the left-hand chain for the left-hand-only SMG.
        /// </summary>
        [SerializeField]
        private RootMotion.FinalIK.IKSolver.Bone[] _rightHandBones = default;
        [SerializeField]
        private RootMotion.FinalIK.IKSolver.Bone[] _leftHandBones = default;

        /// <summary>
        /// Left-hand-only path: the hand effector weights and right-arm rotation holding are set to
        /// zero, so the FBBIK pass applies no hand targets after AimIK turns the left arm.
        /// </summary>
        void LateUpdateIKStuffLeftHand()
        {
            //Always point SMG in the direction we are facing, left hand only.

            aim.solver.IKPosition = newTarget;

            lefthand.positionWeight = 0f;
            righthand.positionWeight = 0f;

            //CLAMP RIGHT HAND
            ik.solver.GetLimbMapping(FullBodyBipedChain.RightArm).maintainRotationWeight = 0f;

            aim.solver.Update();
            ik.solver.Update();
        }

        Quaternion lefthandRotationRelative;

        /// <summary>
        /// Runs after each FBBIK solve. It reapplies the left-to-right hand rotation captured in
        /// LateUpdateIKStuff, except in left-hand-only mode.
        /// </summary>
        void OnPostFBBIK()
        {
            if (!_isLeftHandOnlyWeapon)
            {
                lefthand.bone.rotation = righthand.bone.rotation * lefthandRotationRelative;
            }
        }

        /// <summary>
        /// FullIkBlend is the Vector3.Lerp factor from the crosshair target toward the player's
        /// position; RayForWall moves it, and firing resets it to 0.
        /// </summary>
        float FullIkBlend;
        bool againstWall;

        private void RayForWall()
        {
            //Raycast
            var direction = _playerBase.CrosshairPosition.OnlyXZHeight() - transform.position.OnlyXZHeight();
            // The ray uses an unnormalised direction but a fixed 1.5-unit length, so only walls
            // within 1.5 units toward the crosshair count.
            if (Physics.Raycast(transform.position.OnlyXZHeight(), direction, 1.5f, _layerMask))
            {
                //Hit, wall. Show Hands
                Debug.DrawRay(transform.position.OnlyXZHeight(), direction, Color.green);

                // Near a wall the blend rises 4 per second until it reaches at least 0.8, and it
                // can overshoot slightly: 0.79 + 4/60 ≈ 0.857 at 60 fps.
                if (FullIkBlend < 0.8)
                {
                    FullIkBlend += 4 * Time.deltaTime;
                }
            }
            else
            {
                // Away from walls the blend falls 2 per second and can dip just below 0, which
                // Vector3.Lerp treats as 0.
                if (FullIkBlend > 0)
                {
                    FullIkBlend -= 2 * Time.deltaTime;
                }
            }
        }

        public AnimationCurve _recoilCurve;
        float LeftArmFire;

        void Update()
        {
            if (LeftArmFire < 1)
            {
                LeftArmFire += 1 * Time.deltaTime;
            }

            RayForWall();
        }

        /// <summary>
        /// OnDisable unsubscribes these five handlers; matching works because delegates compare by
        /// target and method.
        /// </summary>
        void OnEnable()
        {
            _playerBase.Events.OnChangedWeapon += new PlayerEvents.EventHandlerWeapon(OnWeaponChanged);
            _playerBase.Events.OnReloadStarted += new PlayerEvents.EventHandler(OnWeaponReloadStart);
            _playerBase.Events.OnReloadEnded += new PlayerEvents.EventHandler(OnWeaponReloadEnd);
            _playerBase.Events.OnWeaponIsFired += new PlayerEvents.EventHandler(OnWeaponFired);
            _playerBase.Events.OnWeaponIsEmpty += new PlayerEvents.EventHandler(OnWeaponMeele);
        }

        /// <summary>
        /// Tween sequence: the aim weight drops to 0 over 0.25 s, holds for 0.25 s, then returns to
        /// 1 over 0.25 s, 0.75 s in all, unaffected by Time.timeScale.
        /// </summary>
        private void OnWeaponMeele()
        {
            Sequence _sequence;

            _sequence = DOTween.Sequence();
            _sequence.Append(DOTween.To(() => aim.solver.IKPositionWeight,
                x => aim.solver.IKPositionWeight = x, 0, 0.25f).SetUpdate(true));
            _sequence.AppendInterval(0.25f).SetUpdate(true);
            _sequence.Append(DOTween.To(() => aim.solver.IKPositionWeight,
                x => aim.solver.IKPositionWeight = x, 1, 0.25f).SetUpdate(true));
        }

        /// <summary>
        /// Zeroing FullIkBlend makes the next LateUpdate aim straight at the crosshair target even
        /// against a wall; RayForWall then ramps it up again.
        /// </summary>
        private void OnWeaponFired()
        {
            FullIkBlend = 0;
            LeftArmFire = 0;
        }

        /// <summary>
        /// Reload start fades the aim weight to 0 and this fades it back to 1, each over 0.25 s
        /// unscaled; a weapon change sets the weight to 1 at once.
        /// </summary>
        private void OnWeaponReloadEnd()
        {
            DOTween.To(() => aim.solver.IKPositionWeight,
                       x => aim.solver.IKPositionWeight = x, 1, 0.25f).SetUpdate(true);
        }

        private void OnWeaponReloadStart()
        {
            DOTween.To(() => aim.solver.IKPositionWeight,
                       x => aim.solver.IKPositionWeight = x, 0, 0.25f).SetUpdate(true);
        }

        /// <summary>
        /// Branches are checked in order. A dual pistol uses the dual-pistol transform, and any
        /// other dual or two-handed weapon uses the right hand. An SMG whose WeaponObjectIsLocked
        /// entry at index SMGReload is true switches to left-hand-only mode with the left bones;
        /// with that entry false, it uses the right hand. Anything else, such as a single
        /// one-handed pistol, aims from the left-hand transform with the right-hand bones.
        /// </summary>
        private void OnWeaponChanged(WeaponBase weapon)
        {
            _isLeftHandOnlyWeapon = false;
            aim.solver.bones = _rightHandBones;

            if (weapon.WeaponItemData.IsDual && weapon.WeaponItemData.WeaponType == WeaponItemData.Type.Pistol)
            {
                aim.solver.transform = _dualPistolHandTransform;
            }
            else if (weapon.WeaponItemData.IsDual || weapon.WeaponItemData.IsTwoHanded)
            {
                aim.solver.transform = _rightHandTransform;
            }
            else if (GlobalGameStatistics.Instance._playerData.WeaponObjectIsLocked[(int)WeaponItemData.Upgrade.SMGReload] && weapon.WeaponItemData.WeaponType == WeaponItemData.Type.SMG)
            {
                _isLeftHandOnlyWeapon = true;
                aim.solver.bones = _leftHandBones;
                aim.solver.transform = _leftHandTransform;
            }
            else if (!GlobalGameStatistics.Instance._playerData.WeaponObjectIsLocked[(int)WeaponItemData.Upgrade.SMGReload] && weapon.WeaponItemData.WeaponType == WeaponItemData.Type.SMG)
            {
                aim.solver.transform = _rightHandTransform;
            }
            else
            {
                aim.solver.transform = _leftHandTransform;
            }

            // Restores full aim weight immediately, whatever a reload or melee tween left it at.
            aim.solver.IKPositionWeight = 1;
        }

        void OnDisable()
        {
            _playerBase.Events.OnChangedWeapon -= new PlayerEvents.EventHandlerWeapon(OnWeaponChanged);
            _playerBase.Events.OnReloadStarted -= new PlayerEvents.EventHandler(OnWeaponReloadStart);
            _playerBase.Events.OnReloadEnded -= new PlayerEvents.EventHandler(OnWeaponReloadEnd);
            _playerBase.Events.OnWeaponIsFired -= new PlayerEvents.EventHandler(OnWeaponFired);
            _playerBase.Events.OnWeaponIsEmpty -= new PlayerEvents.EventHandler(OnWeaponMeele);
        }

        public float horAngleOffset;

        float _resultPositiveAngle;
        float _resultNegativeAngle;

        Vector3 newTarget;
        /// <summary>
        /// Returns the yaw from the player's facing to the target, in -180..180, as
        /// Mathf.DeltaAngle of two Atan2 headings. For example, facing +Z with the target along +X
        /// gives 90, and a target directly behind gives ±180.
        /// </summary>
        float SignedAngle(Vector3 target)
        {
            Vector3 vectorSource = transform.position.OnlyXZHeightOne();
            Vector3 vectorTarget = target.OnlyXZHeightOne();

            var angle = Vector3.Angle(vectorSource, vectorTarget);
            Vector3 playerFacing = transform.rotation * Vector3.forward;
            Vector3 toOther = vectorTarget - vectorSource;

            float signedAngle = Mathf.DeltaAngle(Mathf.Atan2(playerFacing.x, playerFacing.z) * Mathf.Rad2Deg,
                                 Mathf.Atan2(toOther.x, toOther.z) * Mathf.Rad2Deg);

            if (signedAngle < 0)
            {
                _resultNegativeAngle = signedAngle;
                _resultPositiveAngle = 360 + signedAngle;
            }
            else
            {
                _resultNegativeAngle = -360 + signedAngle;
                _resultPositiveAngle = signedAngle;
            }

            return signedAngle;
        }

        private void LateUpdate()
        {
            // HorAimAngle is computed from newTarget before it is rebuilt below, so the animator
            // sees the previous frame's target (Start's initial value on the first frame).
            animator.SetFloat("HorAimAngle", SignedAngle(newTarget) + horAngleOffset);

            Vector3 ikTarget = _playerBase.CrosshairPosition.OnlyXZHeight();
            Vector3 source = transform.position;

            //Minimum distance
            Vector3 offset = ikTarget - source;
            // Pushes the target out to at least 3 units: a crosshair 1 unit away along d becomes 3
            // units along d, farther ones are unchanged, and a zero offset stays at the player.
            offset = offset.normalized * Mathf.Max(offset.magnitude, 3f);
            ikTarget = source + offset;

            // A FullIkBlend of 0 aims at the pushed-out target, and 0.8 puts the target 80% of the
            // way back to the player.
            newTarget = Vector3.Lerp(ikTarget, transform.position, FullIkBlend);

            if (!_isLeftHandOnlyWeapon)
            {
                LateUpdateIKStuff();
            }
            else
            {
                LateUpdateIKStuffLeftHand();
            }

            aim.solver.IKPosition = newTarget;
            // The head looks at the unblended target, so it keeps facing the crosshair while the
            // arms are pulled in by FullIkBlend.
            lookAt.solver.IKPosition = ikTarget;
            lookAt.solver.Update();
        }

        // Prevents the IK from aiming the weapon "inside" the character
        private void LimitAimTarget()
        {
            Vector3 source = aim.solver.bones[0].transform.position;

            Vector3 offset = newTarget - source;
            offset = offset.normalized * Mathf.Max(offset.magnitude, minAimDistance);
            newTarget = source + offset;
        }

        // Cross-fading an animator float towards a target value
        private void DirectCrossFade(string state, float target)
        {
            float current = Mathf.MoveTowards(animator.GetFloat(state), target, Time.deltaTime * (1f / crossfadeTime));
            animator.SetFloat(state, current);
        }

        public Vector3 leftAimForward;
    }
}
